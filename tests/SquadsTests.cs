/*
 * Runs several walking-bot components together and checks where each ends up. Squad builds a
 * trigger-boxed squad with two slots one unit either side of its centre and two bots two units
 * behind them, all parented to the squad; the two squads face each other 10 apart. The test also
 * stops and restarts a transport with StopGo and checks that a checkpoint trigger records it.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class SquadsTests : WalkKit
{
	static BotsOtriad Squad(float z, float yaw)
	{
		var s = Add<BotsOtriad>("Squad", new Vector3(0, 0, z));
		var r = s.transform;
		r.rotation = Quaternion.Euler(0, yaw, 0);
		s.gameObject.Add<BoxCollider>().isTrigger = true;
		s.Fire = Go("Fire"); s.Fire.SetActive(false);
		s.StartStayTargets = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// For i = 0 and 1 the slot offsets are x = −1 and +1 in the squad's own frame, so for
			// the squad turned 180 they are mirrored in world space.
			s.StartStayTargets[i] = Tr("Slot", r.TransformPoint(new Vector3(2 * i - 1, 0, 0)), r);
			Add<NavMeshAgent>("Bot", r.TransformPoint(new Vector3(2 * i - 1, 0, -2)), r).gameObject.Add<CollectiveBots>();
		}
		return s;
	}

	[Fact]
	public void Squads()
	{
		var a = Squad(0, 0); var b = Squad(10, 180);
		var w4 = Add<NavMeshAgent>("Walker4", new Vector3(50, 0, 0)).gameObject.Add<BOTS_IV>();
		var wf = Add<NavMeshAgent>("Walker", new Vector3(25, 0, 25)).gameObject.Add<BOTSIV>();
		var two = Add<BOTS_III_Two>("Walker2", new Vector3(-30, 0, 0));
		two.NAV = two.gameObject.Add<NavMeshAgent>(); two.Target = Tr("Mark", new Vector3(-30, 0, 10));
		var at = Add<AT_TE_Cutscene>("AT-TE", new Vector3(30, 0, 0));
		at.Agent = at.gameObject.Add<NavMeshAgent>(); at.Target = Tr("Goal", new Vector3(30, 0, 20));
		at.gameObject.Add<BoxCollider>().tag = "transport";
		var cp = Add<CheckPoints>("Check", new Vector3(30, 0, 0)); cp.NextPosOfPoint = new Transform[2];
		var trig = cp.gameObject.Add<BoxCollider>(); trig.isTrigger = true; trig.size = Vector3.one * 2;

		Run(20);
		var at0 = at.transform.position;
		// Starting from z = 0, after 20 steps the transport has moved speed × dt × 20 along z.
		Assert.Equal(at.Agent.speed * dt * 20, at0.z, 3);
		at.StopGo(0);
		two.Target.position = new Vector3(-20, 0, 10);
		Run(10);
		Assert.Equal(at0, at.transform.position);
		// No checkpoint entry has been filled while the transport is stopped.
		Assert.Null(cp.NextPosOfPoint[0]);
		at.StopGo(1);
		Run(300);
		Near(at.Target.position, at.transform.position);
		Assert.All(cp.NextPosOfPoint, t => Assert.Same(at.transform, t));

		// The squads advance 0.05 a frame until their triggers meet; each bot then holds its slot.
		foreach (var s in new[] { a, b }) Assert.True(!s.GO && s.Fire.activeSelf);
		var bots = Object.FindObjectsOfType<CollectiveBots>();
		// Bots are checked in the order FindObjectsOfType returns them: the first two against
		// squad a and the last two against b, with OtriadNomer alternating 0, 1.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i % 2, bots[i].OtriadNomer);
			Assert.Null(bots[i].transform.parent);
			Near((i < 2 ? a : b).StartStayTargets[i % 2].position, bots[i].transform.position);
		}
		// Unit triggers: they stop on the first frame closer than 1.
		Assert.InRange(b.transform.position.z - a.transform.position.z, 0.9f, 1f);
		Assert.Equal(330f, w4.transform.position.z, 2); // 1 a frame
		Near(new Vector3(25, 0, 25 + 3.5f * dt * 329), wf.transform.position); // ahead, from the frame after its first destination
		Near(two.Target.position, two.transform.position);
		NoExceptions();
	}
}

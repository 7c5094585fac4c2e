using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RopeDroidTests : WalkKit
{
	[Fact]
	public void RopeDroid()
	{
		Ground();
		var pl = Go("Player", new Vector3(12, 0, 0)); pl.tag = "Player";
		var d = Go("Droid", new Vector3(0, 5.05f, 0));
		var ag = d.Add<NavMeshAgent>(); ag.speed = 10;
		var rb = d.Add<Rigidbody>(); rb.isKinematic = true;
		d.Add<Animator>();
		var o = d.Add<OFFLINE_II>();
		// CS starts above 0 as set in the scene, so the ragdoll is not cleaned up before it moves.
		o.Health = 100; o.CS = 1; o.RIGITBODIES = new[] { rb };
		o.CapsCollider = new Collider[] { d.Add<CapsuleCollider>() };
		o.BoxColliderCollider = d.Add<BoxCollider>(); o.BoxColliderCollider.enabled = false;
		o.AUD = d.Add<AudioSource>(); o.AUD.enabled = false;
		o.AudioShoot = d.Add<AudioSource>();
		o.ShootPoint = Tr("Gun", d.transform.position + Vector3.up, d.transform);
		o.Bullet = Tr("Bolt", new Vector3(0, 0, 100));
		o.TROS = Add<LineRenderer>("Rope");

		// 0.1 a step down the rope until less than 2 above the ground; then the agent takes over.
		while (!o.TestTros) PlayerLoop.Step(dt);
		Assert.InRange(d.transform.position.y, 1.9f, 2f);
		Assert.True(o.TROS == null && ag.enabled);
		Assert.Equal("tros", d.GetComponent<Animator>().GetCurrentStateName());

		Run(150);
		Assert.Equal(ag.stoppingDistance, Vector3.Distance(d.transform.position, pl.transform.position), 3);
		Assert.True(o.Shoot);
		Same(Quaternion.LookRotation(new Vector3(pl.transform.position.x - d.transform.position.x, 0, 0)), d.transform.rotation);
		var bolts = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Bolt(Clone)").ToList();
		Assert.NotEmpty(bolts);
		// Aimed at the player, give or take 0.5 on each axis.
		Assert.InRange(Vector3.Angle(bolts[0].forward, pl.transform.position - bolts[0].position), 0f, Mathf.Atan(0.87f / 4f) * Mathf.Rad2Deg);

		o.Health = 0;
		Run(20);
		Assert.True(o.dead && o.AUD.enabled && ag == null && d.GetComponent<Animator>() == null);
		Assert.True(rb && !rb.isKinematic && !o.BoxColliderCollider.enabled);
		Assert.True(Vector3.Dot(rb.velocity, d.transform.position - pl.transform.position) > 0);
		NoExceptions();
	}
}

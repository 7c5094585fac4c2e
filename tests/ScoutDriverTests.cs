using UnityEngine;
using Xunit;

public class ScoutDriverTests : WalkKit
{
	[Fact]
	public void ScoutDriver()
	{
		// An arena 40 wide (inner faces at x = +-19.5) and 119 long (z = +-59.5).
		Ground();
		Box(new Vector3(-20, 1, 0), new Vector3(1, 10, 200)); Box(new Vector3(20, 1, 0), new Vector3(1, 10, 200));
		Box(new Vector3(0, 1, 60), new Vector3(40, 10, 1)); Box(new Vector3(0, 1, -60), new Vector3(40, 10, 1));
		var s = Add<BOTS_III>("Scout", Vector3.up);
		var t = s.transform;
		s.charControl = t.gameObject.Add<CharacterController>();
		s.Speed = 3; s.Gravity = 20; s.Last_Y = 1; s.dist = new float[4];
		s.LINEREND = Add<LineRenderer>("Line", Vector3.up, t);
		s.start1 = Tr("Left", Vector3.up, t); s.start1.rotation = Quaternion.Euler(0, -90, 0);
		s.start3 = Tr("Right", Vector3.up, t); s.start3.rotation = Quaternion.Euler(0, 90, 0);
		s.target1 = Tr("T1"); s.target2 = Tr("T2"); s.target3 = Tr("T3");
		s.lazer_Scan = Tr("Scan"); s.UKAZATEL = Tr("Pointer", Vector3.up, t);
		s.FINISH = Tr("Finish", new Vector3(-1000, 1, 50));

		Run(1);
		var p = t.position;
		Run(50);
		Near(p + Vector3.forward * s.Speed * dt * 50, t.position);

		// 5.5 from the left wall: it strafes right until the left ray reads 8 or more.
		t.position = new Vector3(-14, 1, 0);
		Run(3);
		Assert.True(s.right_MUVE && s.X > 0);
		Run(60);
		Assert.True(!s.right_MUVE && s.X == 0);
		Assert.InRange(t.position.x + 19.5f, 8f, 15f);

		// 9.5 from the front wall: it slows to 1 and turns 2 degrees a frame.
		t.position = new Vector3(0, 1, 50); t.rotation = Quaternion.identity;
		Run(1);
		Assert.True(s.ExtrimDrive);
		Run(5);
		Assert.Equal(1f, s.Speed);
		Assert.Equal(10f, Mathf.Abs(Mathf.DeltaAngle(0, t.eulerAngles.y)), 2);

		s.GO = true;
		Run(100);
		var to = s.FINISH.position - t.position; to.y = 0;
		Assert.InRange(Vector3.Angle(t.forward, to), 0f, 5f);
		NoExceptions();
	}
}

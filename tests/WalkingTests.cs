/*
 * Shares scene helpers for the movement tests and checks three input paths: a drag joystick with
 * jump and roll, and an on-screen stick whose knob drives two player controllers. Each Run
 * advances the loop by whole frames of 0.02 s, so expected distances are speed × 0.02 × frames.
 */
using UnityEngine;
using Xunit;

/// <summary>Scene building for the walking, looking, bot and turret tests.</summary>
public abstract class WalkKit : EngineTest
{
	/// <summary>
	/// This fixed step is used by every Run and by every expected distance.
	/// </summary>
	protected const float dt = 0.02f;
	protected static Transform Tr(string n, Vector3 p = default, Transform parent = null) { return Go(n, p, parent).transform; }
	/// <summary>
	/// A 1000 × 1000 slab whose top face lies at y = 0.
	/// </summary>
	protected static void Ground() { Box(new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000)); }
	/// <summary>
	/// Compares rotations by the angle between them, 0.05 degrees by default.
	/// </summary>
	protected static void Same(Quaternion want, Quaternion got, float deg = 0.05f) { Assert.InRange(Quaternion.Angle(want, got), 0f, deg); }
	protected static void Run(int n) { PlayerLoop.Run(n, dt); }
}

public class WalkingTests : WalkKit
{
	static CharacterController Body(Vector3 p) { var c = Add<CharacterController>("Player", p); c.center = Vector3.up; return c; }

	[Fact]
	public void Walking()
	{
		Ground();
		var cc = Body(Vector3.zero);
		var pl = cc.transform;
		var hp = cc.gameObject.Add<Health>();
		var an = hp.anim = cc.gameObject.Add<Animator>();
		var m = Add<moveUKAZ>("Joystick");
		m.Player = pl; m.charControl = cc; m.HP = hp; m.anim = an;
		var ship = Add<Toush_Ship>("Stick", new Vector3(300, 300, 0));
		var knob = ship.Stick = Tr("Knob", default, ship.transform);
		ship.anim = ship.gameObject.Add<Animator>();
		var pc = Body(new Vector3(50, 0, 0)).gameObject.Add<PlayerController>();
		pc.charControl = pc.GetComponent<CharacterController>(); pc.STICK = knob;
		var pcc = Body(new Vector3(-50, 0, 0)).gameObject.Add<PlayerControllerCHAR>();
		pcc.STICK = knob;
		// Three frames let the controller settle so it reports grounded before any input.
		Run(3);
		Assert.True(m.isgound);

		// A 30 by 40 pixel drag is longer than 1: full Speed along (0.6, 0.8).
		m.OnPointerDown(At(100, 100)); m.OnBeginDrag(At(100, 100)); m.OnDrag(At(130, 140));
		var dir = new Vector3(0.6f, 0, 0.8f);
		Run(10);
		Near(dir * m.Speed * dt * 10, pl.position);

		m.Jump();
		Run(5);
		Assert.True(pl.position.y > 0 && !m.isgound);
		float vy = m.MoveDerecton.y, y = pl.position.y;
		m.Jump();
		// A second Jump while airborne leaves the vertical speed and the height unchanged.
		Assert.Equal(vy, m.MoveDerecton.y);
		Assert.Equal(y, pl.position.y);
		Run(60);
		Assert.True(m.isgound);
		Assert.Equal(0f, pl.position.y, 3);

		// The roll replays (0.6, 0.8) at 2.5 a second, whatever the stick says, until Health ends it.
		m.Roll();
		Assert.True(hp.roll);
		Assert.Equal(0f, an.GetLayerWeight(1));
		// This drag points left, but the roll ignores it until the roll ends.
		m.OnDrag(At(70, 100));
		var r = pl.position;
		Run(20);
		// 20 frames at 2.5 per second move the player r + (0.6, 0, 0.8) × 1.
		Near(r + dir * 2.5f * dt * 20, pl.position);
		Run(25);
		// After 45 more frames, 0.9 s, Health has cleared the roll flag and restored layer 1's
		// weight.
		Assert.False(hp.roll);
		Assert.Equal(1f, an.GetLayerWeight(1));
		r = pl.position;
		Run(5);
		// Once the roll ends, the stored leftward drag takes over at full Speed.
		Near(r + Vector3.left * m.Speed * dt * 5, pl.position);

		// The knob follows the finger inside Range, and stops at Range on the finger's line.
		ship.OnDrag(At(303, 304));
		// The stick sits at (300, 300), so a finger at (303, 304) is 5 pixels off, inside Range,
		// and the knob copies that offset.
		Near(new Vector3(3, 4, 0), knob.localPosition);
		ship.OnDrag(At(330, 340));
		var k = new Vector3(30, 40, 0).normalized * ship.Range;
		Near(k, knob.localPosition);
		Vector3 a = pc.transform.position, b = pcc.transform.position;
		Run(5);
		// Both controllers map the knob's x and y onto world x and z, divided by 11 and scaled by
		// pc.Speed, over 5 frames.
		var step = new Vector3(k.x / 11, 0, k.y / 11) * pc.Speed * dt * 5;
		Near(a + step, pc.transform.position);
		Near(b + step, pcc.transform.position);
		NoExceptions();
	}
}

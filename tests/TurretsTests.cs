/*
 * Builds one scene holding an auto turret, a bow, a laser, a mouse-fired raycast gun, a
 * tap-to-explode panel, a droid and a mine. It then steps the scene and checks each object's aim,
 * spawns and physics. The WalkKit helpers create objects and advance frames at a fixed 0.02 s, so
 * each assertion depends on the frames run before it. Spawned copies are found by name through
 * Clones, so each `Single()` check assumes no earlier step spawned another copy with that name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class TurretsTests : WalkKit
{
	/// <summary>
	/// Instantiated copies carry the template's name plus the "(Clone)" suffix, so this returns
	/// spawned objects and not the template itself.
	/// </summary>
	static Transform[] Clones(string n) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == n + "(Clone)").ToArray(); }

	[Fact]
	public void Turrets()
	{
		Ground();
		var tgt = Tr("Target", new Vector3(10, 0, 10));
		var tur = Add<Auto_Turret>("Turret", new Vector3(0, 2, 0));
		tur.Target = tgt; tur.Bullet = Go("Arrow", Vector3.down * 50); tur.ShootPoint = Tr("Muzzle", new Vector3(0, 2, 1), tur.transform);
		var luk = Add<LUK>("Bow", new Vector3(15, 1, -25));
		luk.Target = tgt; luk.Center = Tr("C", default, luk.transform); luk.Up = 3; luk.Force = 2;
		luk.Bullet = Add<Rigidbody>("Stone", new Vector3(15, 1, -25), luk.transform);
		var ray = Add<RaycastTest>("Laser", new Vector3(-20, 1, 0)); ray.Hit = tgt;
		var gun = Add<raycastTwo>("Gun", new Vector3(20, 1, -20));
		gun.Mouse_Input = true; gun.target = Tr("Aim"); gun.FIRE = Go("Flash");
		gun.AudioShoot = Tr("Shot"); gun.дырка_от_пули = Tr("Hole");
		gun.ogranichenie = 100; gun.Fors = 500; gun.Radius = 5; gun.dist = 50;
		// Gravity is off, so any velocity the crate has after the frame comes from the gun's push
		// along +z.
		var crate = Box(new Vector3(20, 1, -10), Vector3.one).gameObject.Add<Rigidbody>(); crate.useGravity = false;
		var cam = Add<Camera>("Main Camera", new Vector3(0, 10, -10)); cam.tag = "MainCamera"; cam.transform.LookAt(Vector3.zero);
		var tap = Add<StaticCameraExplosion>("TapPanel");
		tap.Bullet = Go("Boom", Vector3.down * 50); tap.PivotCam = cam.transform; tap.Stick = Tr("Stick");
		// The button stays held through the next frame, and the gun fires in that frame.
		Input.SetMouseButton(0, true);
		Run(1);

		// The target is 2 units lower than the turret, yet the expected rotation is the flat
		// direction (10, 0, 10), so the turret turns only about the vertical axis.
		Same(Quaternion.LookRotation(new Vector3(10, 0, 10)), tur.transform.rotation);
		tur.Shoot();
		var arrow = Clones("Arrow").Single();
		Assert.Equal(tur.ShootPoint.position, arrow.position);
		// The bound is atan(0.2 / sqrt(200)) in degrees, where sqrt(200) ≈ 14.14 is the horizontal
		// distance to the target: about 0.81 degrees, plus 0.01 of slack.
		Assert.InRange(Vector3.Angle(arrow.forward, new Vector3(10, 0, 10)), 0f, Mathf.Atan(0.2f / Mathf.Sqrt(200)) * Mathf.Rad2Deg + 0.01f);
		// With the bow at (15, 1, -25) and the target at (10, 0, 10), the distance is sqrt(25 + 1
		// + 1225) ≈ 35.37, so Center is expected at local (0, 3, ≈17.69): halfway along and Up
		// above.
		Assert.Equal(new Vector3(0, luk.Up, Vector3.Distance(luk.transform.position, tgt.position) / 2), luk.Center.localPosition);
		luk.Shoot();
		// The stone is launched toward Center, the raised midpoint, not straight at the target.
		Assert.InRange(Vector3.Angle(luk.Bullet.velocity, luk.Center.position - luk.transform.position), 0f, 0.05f);
		Same(Quaternion.LookRotation(tgt.position - ray.transform.position), ray.transform.rotation);

		// The gun's ray meets the crate at z = -10.5: a hole there, the crate thrown on.
		var hole = Clones("Hole").Single(); var hit = new Vector3(20, 1, -10.5f);
		Near(hit, hole.position);
		Assert.Same(crate.transform, hole.parent);
		// chislo counts shots, and one held frame gives exactly one.
		Assert.True(crate.velocity.z > 0 && gun.FIRE.activeSelf && gun.chislo == 1);
		Near(hit, gun.target.position);
		// Aimed at the open sky, the marker stays on the last point hit.
		gun.transform.rotation = Quaternion.Euler(-90, 0, 0);
		Input.SetMouseButton(0, false);
		Run(1);
		Assert.False(gun.FIRE.activeSelf);
		Near(hit, gun.target.position);
		// The marker keeps the rotation of the crate face that was hit, whose normal points back
		// along -z toward the gun.
		Same(Quaternion.LookRotation(Vector3.back), gun.target.rotation);

		// A tap on a ground point's pixel spawns the explosion there; it throws a droid.
		var spot = new Vector3(3, 0, 2);
		var px = cam.WorldToScreenPoint(spot);
		// The tap's screen point goes back through the same camera onto the ground, so the spawn
		// is checked to within 0.01.
		tap.OnPointerDown(At(px.x, px.y));
		var boom = Clones("Boom").Single().position;
		Near(spot, boom, 1e-2f);
		var g = Go("Droid", boom + Vector3.right * 2);
		var sp = g.Add<SPEDGO>(); var nav = g.Add<NavMeshAgent>(); var aud = g.Add<AudioSource>();
		// The body starts kinematic, so the droid holds still until the explosion hands it to
		// physics.
		var rb = sp.RGB = g.Add<Rigidbody>(); rb.isKinematic = true;
		sp.col2 = g.Add<BoxCollider>(); sp.col2.enabled = false; sp.Anim = g.Add<Animator>();
		sp.AudS = new[] { new AudioClip() };
		sp.Body = Tr("Body", default, sp.transform); sp.RotateHalperDirect = Tr("Dir", default, sp.transform);
		Run(1);
		sp.Explose(boom);
		// Two units to the right of the blast, the droid must be thrown up and away along +x, with
		// its agent off and one sound played.
		Assert.True(!nav.enabled && !rb.isKinematic && rb.velocity.y > 0 && aud.OneShots.Count == 1);
		Assert.InRange(Vector3.Angle(new Vector3(rb.velocity.x, 0, rb.velocity.z), Vector3.right), 0f, 0.01f);
		Assert.Equal("взрыв", sp.Anim.GetCurrentStateName());
		Run(10);
		// After ten frames the helper faces the direction the droid was thrown.
		Same(Quaternion.LookRotation(Vector3.right), sp.RotateHalperDirect.rotation);

		// Each use grows the charge by 1/100; the use after 100 blows the mine up.
		var sec = Add<Secrets>("Mine", new Vector3(-30, 0, 0));
		sec.gameObject.Add<MeshCollider>();
		sec.OBJ_USE = new[] { Go("Charge", default, sec.transform) };
		sec.DestroyOBJ = Go("Crater"); sec.DestroyOBJ.SetActive(false);
		sec.MineOBJ = Go("Shell", default, sec.transform); sec.EXP = Tr("Exp");
		for (int i = 0; i < 25; i++) sec.USE();
		// 25 uses at 0.01 each give a scale of 0.25.
		Near(Vector3.one * 0.25f, sec.OBJ_USE[0].transform.localScale);
		for (int i = 0; i < 76; i++) sec.USE();
		// 101 uses in all leave the scale at exactly 1, not 1.01.
		Assert.Equal(Vector3.one, sec.OBJ_USE[0].transform.localScale);
		Run(1);
		// The blow-up takes effect on the next frame: the crater is shown, the shell is destroyed
		// and the mesh collider is removed.
		Assert.True(sec.DestroyOBJ.activeSelf && sec.MineOBJ == null && sec.GetComponent<MeshCollider>() == null);
		Near(sec.transform.position + Vector3.up, Clones("Exp").Single().position);
		NoExceptions();
	}
}

/*
 * Builds the offline battle in code and drives it frame by frame through PlayerLoop to check the
 * player's guns. PlayerRig's constructor lays the ground and decal pool, Player wires the body,
 * guns, health and UI panels onto each other, and Bot adds an enemy with its own bolt pool. Guns
 * calls Player before stepping any frame, then fires, empties and reloads the first gun through
 * the reload animation events, switches to the burst gun and back, and spawns a droid.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The offline battle as its scene holds it: ground and a decal pool, a player with three guns, stick, look and
/// fire panels and health, bots; prefabs sit under an inactive holder.</summary>
public abstract class PlayerRig : EngineTest
{
	/// <summary>
	/// Set only by Player; until it runs they are null.
	/// </summary>
	protected Health hp; protected Offline_Pers pers; protected moveUKAZ stick; protected Animator anim;
	protected readonly WeaponConfiguration[] guns = new WeaponConfiguration[3];
	/// <summary>
	/// Inactive holder, so the bolt and decal templates parented under it stay dormant.
	/// </summary>
	protected Transform prefabs;
	/// <summary>Frames between two shots of the 0.09 s guns at the driver's 0.02 s.</summary>
	protected const int Per = (int)(0.09f / 0.02f) + 1;

	/// <summary>
	/// Steps at most 1000 frames, stopping as soon as done holds, then fails the test if it still
	/// does not.
	/// </summary>
	protected static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) PlayerLoop.Step();
		Assert.True(done());
	}
	GameObject Bolt(string name)
	{
		var b = Go(name, default, prefabs);
		b.AddComponent<ParticleSystem>();
		b.AddComponent<Laser_Hit_Of_Raycast>().Speed = 2;
		return b;
	}

	protected PlayerRig()
	{
		prefabs = new GameObject("prefabs").transform;
		prefabs.gameObject.SetActive(false);
		// 1 thick and centred at y -0.5, so its top face lies at y 0 under the player's feet.
		Box(new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), "ground");
		Pool("decalpool", 2, Go("Decal", default, prefabs), true);
	}

	protected void Player(string tag)
	{
		var body = Go("player");
		body.tag = tag;
		var cc = body.AddComponent<CharacterController>();
		// With the controller's default height of 2, a centre 1 up puts its bottom at the body's
		// origin.
		cc.center = Vector3.up;
		anim = body.AddComponent<Animator>();
		var cam = Go("camera", new Vector3(0, 1.5f, 0), body.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// One bolt template is shared by all three guns.
		var bolt = Bolt("Bolt");
		bolt.GetComponent<Laser_Hit_Of_Raycast>().UronSound = true;
		for (int i = 0; i < 3; i++)
		{
			var g = guns[i] = Go("gun" + i, new Vector3(0.3f, 1.4f, 0), body.transform).AddComponent<WeaponConfiguration>();
			// The muzzle is each gun's first child; Guns reads it back with GetChild(0).
			Go("muzzle", new Vector3(0.3f, 1.4f, 0.4f), g.transform).AddComponent<ParticleSystem>();
			g.Скорострельность = 0.09f; g.Максимальное_Количество_Зарядов_в_обойме = 30; g.Всего_Зарядов = 90;
			g.ЗвукВыстрела = new AudioClip(); g.Bullet = bolt.transform;
		}
		// Only gun1 fires bursts: one press held for Per frames yields three bolts, as Guns
		// checks.
		guns[1].Количество_Выстрелов_Очередью = 3; guns[1].Промежуток_Между_выстрелами_Очередью = 0.05f;
		hp = body.AddComponent<Health>();
		hp.anim = anim; hp.IMG = new[] { Add<Image>("ui") }; hp.HealthSee = Add<Image>("ui"); hp.Text_Health = Add<Text>("ui");
		stick = Add<moveUKAZ>("ui");
		stick.anim = anim; stick.HP = hp; stick.charControl = cc; stick.Player = body.transform;
		var look = Add<NewCameraController>("ui");
		look.MainObjPlayer = body.transform; look.Kamera1 = cam.transform;
		var settings = Add<SettingsInGame>("ui"); // its own start is tested in SettingsTests
		settings.enabled = false; settings.sv.эффект_от_попадания = 1;
		pers = Add<Offline_Pers>("ui");
		pers.anim = anim; pers.HP = hp; pers.script = look; pers.anim_Hit = Add<Animator>("ui");
		// The crosshair sits at screen centre, so the aim ray leaves the camera straight ahead, at
		// its height of 1.5.
		pers.Pricel = Go("crosshair", new Vector3(Screen.width / 2, Screen.height / 2, 0)).transform;
		pers.ВизуализацияЗарядов = Add<Text>("ui"); pers.Shoot_Sound = Add<AudioSource>("ui"); pers.Sounds = Clips(4);
		hp.Script = pers;
		// On the body, where Guns finds it through anim.GetComponent to fire the reload events.
		body.AddComponent<AnimationForGuns>().Script = pers;
	}

	/// <summary>A bot (BOTS_II; a droid or a clone) at (0, 0, z) facing its target, with its side's bolt pool and spawn point.</summary>
	protected BOTS_II Bot(bool droid, float z, Transform target)
	{
		// The side letter names the pool, bolt template, spawn tag and bot: a droid gets pool
		// poold and spawn tag dspwarn.
		string side = droid ? "d" : "c";
		Pool("pool" + side, 3, Bolt("Bolt" + side));
		Go("spawn", new Vector3(0, 0, z)).tag = side + "spwarn";
		var d = Go("bot" + side, new Vector3(0, 0, z));
		d.tag = droid ? "droids" : "clones";
		if (target) d.transform.LookAt(target);
		d.AddComponent<CapsuleCollider>().center = Vector3.up;
		d.AddComponent<NavMeshAgent>();
		var b = d.AddComponent<BOTS_II>();
		b.Mine_STORONA = droid; b.OneTarget = target; b.anim = d.AddComponent<Animator>(); b.AUD = d.AddComponent<AudioSource>();
		b.ShootPoint = Go("muzzle", new Vector3(0, 1.2f, z), d.transform).transform; b.PS = b.ShootPoint.gameObject.AddComponent<ParticleSystem>();
		b.CLP = Clips(7); b.DeathSounds = Clips(3); b.SeeTarget = Clips(6);
		return b;
	}
}

public class GunsTests : PlayerRig
{
	[Fact]
	public void Guns()
	{
		Player("clones");
		// Centred at z 20 and 1 thick, so its near face is at z 19.5, the aim point checked below.
		Box(new Vector3(0, 1.5f, 20), new Vector3(10, 10, 1), "wall");
		PlayerLoop.Step();
		var gun = guns[0];
		var text = pers.ВизуализацияЗарядов;
		int clip = gun.Максимальное_Количество_Зарядов_в_обойме, spare = gun.Всего_Зарядов;
		Assert.Equal(clip + " / " + spare + " : gun0", text.text);
		Assert.False(guns[1].gameObject.activeSelf);

		pers.OnPointerDown(At(0, 0));
		// Per is 5 frames, since 0.09 / 0.02 = 4.5 truncates to 4, plus 1; 15 frames give three
		// shots.
		PlayerLoop.Run(Per * 3);
		var bolts = UnityEngine.Object.FindObjectsOfType<Laser_Hit_Of_Raycast>();
		Assert.Equal(3, bolts.Length);
		Assert.Equal(clip - 3 + " / " + spare + " : gun0", text.text);
		// Aimed from the muzzle at where the crosshair ray meets the wall's face.
		var muzzle = gun.transform.GetChild(0).position;
		Assert.True(bolts[0].transform.forward == (new Vector3(0, 1.5f, 19.5f) - muzzle).normalized);

		// Held 150 frames more, firing stops once the clip is empty: 30 bolts in all, not 33.
		PlayerLoop.Run(Per * clip);
		Assert.Equal(clip, UnityEngine.Object.FindObjectsOfType<Laser_Hit_Of_Raycast>().Length);
		pers.OnPointerUp(At(0, 0));
		Assert.True(anim.GetBool("перезарядка"));
		Assert.Equal("перезарядка", anim.GetCurrentStateName(0));
		Assert.Same(pers.Sounds[0], pers.Shoot_Sound.OneShots.Last());
		var events = anim.GetComponent<AnimationForGuns>();
		// Event 1 refills the clip from the reserve, giving 30 / 60; event 0 then ends the reload.
		events.Event(1);
		Assert.Equal(clip + " / " + (spare - clip) + " : gun0", text.text);
		events.Event(0);
		Assert.False(anim.GetBool("перезарядка"));

		pers.ResetGun();
		Assert.True(guns[1].gameObject.activeSelf && !gun.gameObject.activeSelf);
		pers.OnPointerDown(At(0, 0));
		PlayerLoop.Run(Per);
		pers.OnPointerUp(At(0, 0));
		PlayerLoop.Run(Per * 2);
		Assert.Equal(clip + 3, UnityEngine.Object.FindObjectsOfType<Laser_Hit_Of_Raycast>().Length);
		// The three-bolt burst takes only one round off the counter.
		Assert.Equal(clip - 1 + " / " + spare + " : gun1", text.text);
		// The reload event tops a partly used clip up, taking only the missing rounds from the reserve.
		events.Event(1);
		Assert.Equal(clip + " / " + (spare - 1) + " : gun1", text.text);
		// Two more switches go gun1, gun2, gun0, so the three guns cycle back to the first.
		pers.ResetGun(); pers.ResetGun();
		Assert.Same(gun, pers.UsetGun);
		// A droid is spawned at the droid spawn point's height.
		pers.NextBot = Go("droid", default, prefabs); pers.Droids_Spawn = Go("droids spawn", new Vector3(0, 3, 0)).transform;
		pers.ND(1);
		Assert.Equal(3, GameObject.Find("droid(Clone)").transform.position.y);
		NoExceptions();
	}
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part of a short offline battle: it builds in code the objects a battle scene holds, holds the fire
// button for some frames and prints what happened. Ammo, the droid's health and the mission's counts are all
// computed by the game's scripts on the engine stand-in.
static class Program
{
	static Transform prefabs;

	static GameObject Go(string name, Vector3 at, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent);
		go.transform.position = at;
		return go;
	}
	static T Ui<T>() where T : Component => new GameObject("ui").AddComponent<T>();
	static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(_ => new AudioClip()).ToArray();
	static Transform Bolt(bool players)
	{
		var b = Go("bolt", Vector3.zero, prefabs);
		b.AddComponent<ParticleSystem>();
		var laser = b.AddComponent<Laser_Hit_Of_Raycast>();
		laser.Speed = 2;
		laser.UronSound = players;
		return b.transform;
	}
	static void Pool(string tag, Transform item, bool decals)
	{
		var p = Go(tag, Vector3.zero, null, tag).AddComponent<POOLS>();
		p.Decals = decals;
		p.Bullets = new Transform[8];
		p.Bullet = item;
	}

	static void Main()
	{
		PlayerLoop.Reset();
		// Prefabs wait under an inactive holder, out of the scene's way.
		prefabs = new GameObject("prefabs").transform;
		prefabs.gameObject.SetActive(false);
		Go("ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		Go("wall", new Vector3(0, 1.5f, 20)).AddComponent<BoxCollider>().size = new Vector3(20, 10, 1);
		Pool("decalpool", Go("decal", Vector3.zero, prefabs).transform, true);
		Pool("poold", Bolt(false), false);

		// The player, a clone: first-person camera, three guns, health, and the stick, look and fire panels.
		var player = Go("player", Vector3.zero, null, "clones");
		var body = player.AddComponent<CharacterController>();
		body.center = Vector3.up;
		var anim = player.AddComponent<Animator>();
		var cam = Go("camera", new Vector3(0, 1.5f, 0), player.transform, "MainCamera");
		cam.AddComponent<Camera>();
		var bolt = Bolt(true);
		foreach (var name in new[] { "rifle", "blaster", "pistol" })
		{
			var gun = Go(name, new Vector3(0.3f, 1.4f, 0), player.transform).AddComponent<WeaponConfiguration>();
			Go("muzzle", new Vector3(0.3f, 1.4f, 0.4f), gun.transform).AddComponent<ParticleSystem>();
			gun.Скорострельность = 0.15f;
			gun.Максимальное_Количество_Зарядов_в_обойме = 30;
			gun.Всего_Зарядов = 120;
			gun.ЗвукВыстрела = new AudioClip();
			gun.Bullet = bolt;
		}
		var hp = player.AddComponent<Health>();
		hp.anim = anim; hp.IMG = new[] { Ui<Image>() }; hp.HealthSee = Ui<Image>(); hp.Text_Health = Ui<Text>();
		var stick = Ui<moveUKAZ>();
		stick.anim = anim; stick.HP = hp; stick.charControl = body; stick.Player = player.transform;
		var look = Ui<NewCameraController>();
		look.MainObjPlayer = player.transform; look.Kamera1 = cam.transform;
		Ui<SettingsInGame>().enabled = false; // the settings start once a side is chosen
		var fire = Ui<Offline_Pers>();
		fire.anim = anim; fire.HP = hp; fire.script = look; fire.anim_Hit = Ui<Animator>();
		fire.Pricel = Go("crosshair", new Vector3(Screen.width / 2, Screen.height / 2, 0)).transform;
		fire.ВизуализацияЗарядов = Ui<Text>(); fire.Shoot_Sound = Ui<AudioSource>(); fire.Sounds = Clips(4);
		hp.Script = fire;
		player.AddComponent<AnimationForGuns>().Script = fire;

		// A droid across the field with its spawn point, and the mission that counts each side down.
		Go("droid spawn", new Vector3(0, 0, 12), null, "dspwarn");
		var droid = Go("droid", new Vector3(0, 0, 12), null, "droids");
		droid.transform.LookAt(player.transform);
		droid.AddComponent<CapsuleCollider>().center = Vector3.up;
		droid.AddComponent<NavMeshAgent>();
		var bot = droid.AddComponent<BOTS_II>();
		bot.Mine_STORONA = true; bot.OneTarget = player.transform;
		bot.anim = droid.AddComponent<Animator>(); bot.AUD = droid.AddComponent<AudioSource>();
		bot.ShootPoint = Go("muzzle", new Vector3(0, 1.2f, 12), droid.transform).transform;
		bot.PS = bot.ShootPoint.gameObject.AddComponent<ParticleSystem>();
		bot.CLP = Clips(7); bot.DeathSounds = Clips(3); bot.SeeTarget = Clips(6);
		var view = Go("mission camera", new Vector3(0, 30, -10));
		view.AddComponent<Camera>().enabled = false;
		view.AddComponent<Animator>().enabled = false;
		var mission = view.AddComponent<Mission_Manager>();
		mission.Count_Of_Teams = 10; mission.OnPlay = true; mission.PLayer = player;
		mission.clones = Ui<Slider>(); mission.droids = Ui<Slider>();
		mission.ClonesCount = Ui<Text>(); mission.DroidsCount = Ui<Text>();

		void Print(string when) => Console.WriteLine(
			$"{when,-14} ammo {fire.ВизуализацияЗарядов.text,-18} droid {(droid.CompareTag("dead") ? "down" : bot.health + " hp"),-7}" +
			$" score: clones {mission.ClonesCount.text}, droids {mission.DroidsCount.text}");

		PlayerLoop.Step();
		Print("start");
		fire.OnPointerDown(new PointerEventData(null));
		for (int frame = 1; frame <= 60; frame++)
		{
			PlayerLoop.Step();
			if (frame % 15 == 0) Print($"fire {frame * 0.02f:0.00} s");
		}
		fire.OnPointerUp(new PointerEventData(null));
		PlayerLoop.Run(10);
		Print("released");
	}
}

using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using Xunit;

public class NetworkedGunsTests : EngineTest
{
	[Fact]
	public void NetworkedGunsAndClasses()
	{
		Net.Host();
		Net.Pool();
		var p = Net.Fill(Make<Online_Pers>());
		p.Bullet.AddComponent<NetworkIdentity>();
		p.gameObject.AddComponent<NetworkIdentity>();
		p.Pricel.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		var bot = new GameObject("bot").AddComponent<BOTS_II>();
		bot.enabled = false;
		bot.health = 1000;
		bot.transform.position = new Vector3(0, 0, 10);
		bot.gameObject.AddComponent<BoxCollider>().size = new Vector3(6, 6, 1);
		p.gameObject.SetActive(true);
		NetworkServer.AddPlayerForConnection(new NetworkConnection(0), p.gameObject, 0);

		float[] health = { 200, 300, 100, 150, 600 }, speed = { 1.8f, 1.6f, 2, 1.8f, 3 };
		for (int i = 0; i < 5; i++)
		{
			p.SetPers(i);
			Assert.True(p.tipGun == i && p.HP.health == health[i] && p.JoyStickScript.Speed == speed[i]);
			Assert.True(p.HB1.activeSelf == (i == 1) && p.SB1.activeSelf == (i == 2) && p.LB.activeSelf == (i == 3) && p.JatButton.activeSelf == (i == 3) && p.KF.activeSelf == (i == 4));
			if (i < 4) Assert.True(p.gun1.activeSelf == (i == 0 || i == 3) && p.gun2.activeSelf == (i == 1) && p.gun3.activeSelf == (i == 2));
		}
		// A droid is spawned at the droid spawn point's height.
		p.Droids_Spawn.position = new Vector3(0, 3, 0);
		p.ND(1);
		Assert.Equal(3, GameObject.Find("NextBot(Clone)").transform.position.y);

		var touch = new PointerEventData(null);
		int Held(int frames, int clip)
		{
			int before = p.Shoot_Sound.OneShots.Count(c => c == p.CLP[clip]);
			p.OnPointerDown(touch);
			PlayerLoop.Run(frames);
			p.OnPointerUp(touch);
			return p.Shoot_Sound.OneShots.Count(c => c == p.CLP[clip]) - before;
		}
		// Pistol: each shot spawns a bolt on the server.
		p.SetPers(0);
		int shots = Held(50, 0);
		Assert.Equal(50 / (p.shootTimeStay + 1), shots);
		Assert.Equal(shots, Object.FindObjectsOfType<NetworkIdentity>().Count(n => n.name == "Bullet(Clone)" && n.isServer && !n.netId.IsEmpty()));
		// A client's copy (its process holds its own bolt prefab) sends the shot to the server copy.
		var client = Net.Copy(p.gameObject, p.gameObject, true).GetComponent<Online_Pers>();
		client.Bullet = new GameObject("Bullet");
		client.Shoot(0);
		Assert.Equal(shots + 1, Object.FindObjectsOfType<NetworkIdentity>().Count(n => n.name == "Bullet(Clone)" && n.isServer && !n.netId.IsEmpty()));
		Object.Destroy(client.gameObject);
		// Shotgun (the second pistol): its 9 rays hit the bot for 20 each.
		p.ResetGun();
		p.SetGun();
		shots = Held(50, 8);
		Assert.True(shots > 0 && bot.health == 1000 - shots * 9 * 20);
		Assert.Equal(shots * 9, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Effect(Clone)"));
		// Sniper: zooms while held, fires on release only at full zoom.
		p.SetPers(2);
		int hp = bot.health;
		Held(10, 2);
		Assert.Equal(hp, bot.health);
		Assert.True(p.Pricel.gameObject.activeSelf);
		Assert.Equal(1, Held(60, 2));
		Assert.Equal(hp - 100, bot.health);
		Assert.Equal(40, p.Kamera.fieldOfView);
		// Rifle: 15 a shot.
		p.SetPers(3);
		hp = bot.health;
		shots = Held(30, 3);
		Assert.True(shots > 0 && bot.health == hp - shots * 15);

		// Commands from a client's own copy reach the server copy.
		var prefab = new GameObject("Player");
		prefab.SetActive(false);
		prefab.AddComponent<NetworkIdentity>();
		var ms = prefab.AddComponent<MultiplayerShoot>();
		ms.Bullet = p.Bullet;
		ms.ShootPointRotate = Net.Child(ms, "muzzle").transform;
		prefab.AddComponent<Test_Spawn>().OBJ = new GameObject("mark");
		prefab.GetComponent<Test_Spawn>().OBJ.AddComponent<NetworkIdentity>();
		prefab.AddComponent<Multiplayer_Addon>();
		var server = Net.Spawn(prefab, 1);
		server.transform.position = new Vector3(1, 0, 0);
		var mine = Net.Copy(prefab, server, true);
		mine.transform.position = new Vector3(5, 0, 0);
		PlayerLoop.Step();
		mine.GetComponent<MultiplayerShoot>().Shoot(bot.transform.position);
		mine.GetComponent<Test_Spawn>().SHT();
		mine.GetComponent<Multiplayer_Addon>().shoot(mine.transform.position, mine.transform.rotation);
		Assert.Single(Object.FindObjectsOfType<NetworkIdentity>(), n => n.name == "Bullet(Clone)" && n.transform.position == server.transform.position);
		// The mark is spawned over the network, so every client sees it.
		Assert.Single(Object.FindObjectsOfType<NetworkIdentity>(), n => n.name == "mark(Clone)" && n.transform.position == mine.transform.position && !n.netId.IsEmpty());
		// A burst gun in networked play sends each bolt to the server, which spawns it for every client.
		p.MainCam.gameObject.tag = "MainCamera";
		var burst = Add<WeaponConfiguration>("burst");
		Net.Child(burst, "muzzle").AddComponent<ParticleSystem>();
		burst.Multiplauer = true; burst.Online_Shoot = mine.GetComponent<MultiplayerShoot>(); burst.Bullet = p.Bullet.transform;
		burst.Количество_Выстрелов_Очередью = 3; burst.Pricel2 = p.Pricel;
		Net.Fill(burst);
		PlayerLoop.Step();
		int bolts = Object.FindObjectsOfType<NetworkIdentity>().Count(n => n.name == "Bullet(Clone)");
		burst.Shoot();
		PlayerLoop.Run(5);
		var all = Object.FindObjectsOfType<NetworkIdentity>().Where(n => n.name == "Bullet(Clone)").ToArray();
		Assert.Equal(bolts + 3, all.Length);
		Assert.All(all, n => Assert.True(n.isServer && !n.netId.IsEmpty()));
		NoExceptions(errors: true);
	}
}

using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class CutscenesTests : EngineTest
{
	[Fact]
	public void Cutscenes()
	{
		float dt = 0.02f;
		// The laser scene, started by the clip's GO(0) event: the beam grows 5 a second to 15, the droids go past 10.
		var scene = Add<CatScena_ONE>();
		scene.rend = scene.gameObject.AddComponent<LineRenderer>();
		scene.animDroids = Add<Animator>();
		scene.PS = Add<ParticleSystem>(); scene.PS2 = Add<ParticleSystem>();
		scene.AUD = scene.gameObject.AddComponent<AudioSource>();
		scene.CLP = new AudioClip(); scene.CLP2 = new AudioClip(); scene.CLP3 = new AudioClip();
		var huy = Add<HuyZnaetCheZaScript>();
		huy.anim = scene.animDroids;

		// The shake setting comes from the saved settings.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Save.json"), JsonUtility.ToJson(new Save3 { тряска_камеры = 1, Первый_Запуск = 1 }));
		Add<SettingsInGame>().enabled = false;
		var cam = new GameObject("cam");
		cam.transform.localPosition = new Vector3(0, 2, -5);
		var halper = cam.AddComponent<CameraShackerHalper>();
		halper.anim = cam.AddComponent<Animator>();
		var shacker = cam.AddComponent<CameraShacker>();
		shacker.time = 1; shacker.lenght = 0.5f;

		// The match: five clones walk 1.5 to their seats in the ship once two players are in.
		var match = Add<MatchMaker>();
		match.players = new Health[0];
		match.tablo = new GameObject("tablo");
		match.TimerTXT = Add<Text>();
		match.LAATAnim = Add<Animator>();
		match.LAATAnim.enabled = false;
		var laat = new GameObject("laat").transform;
		var bots = new KatSceneBot[5];
		for (int i = 0; i < 5; i++)
		{
			bots[i] = Add<KatSceneBot>();
			bots[i].transform.position = new Vector3(i * 2, 0, 0);
			bots[i].gameObject.AddComponent<NavMeshAgent>();
			bots[i].anim = bots[i].gameObject.AddComponent<Animator>();
			bots[i].script = match; bots[i].LAAT = laat; bots[i].StartIdle = 1;
			bots[i].Target = new GameObject("seat").transform;
			bots[i].Target.position = new Vector3(i * 2, 0, 1.5f);
		}
		Add<Health>();
		PlayerLoop.Run(2);
		Assert.Equal("1 /2", match.TimerTXT.text);
		Assert.True(match.tablo.activeSelf);
		Assert.Equal(Vector3.zero, bots[0].transform.position);

		scene.GO(2); scene.GO(4); scene.GO(0);
		Assert.Equal(new[] { scene.CLP, scene.CLP2, scene.CLP3 }, scene.AUD.OneShots);
		huy.animat1(); huy.animat1();
		Assert.Equal(new[] { "1", "2" }, scene.animDroids.Played);
		halper.ShackeAnim();
		Assert.Equal("fps", halper.anim.GetCurrentStateName());
		var start = cam.transform.localPosition;
		shacker.SetStartPos();
		Random.InitState(1);
		shacker.StartShake();
		Random.InitState(1);
		var off = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f)) * shacker.lenght;
		Add<Health>();
		PlayerLoop.Run(2);
		Assert.False(match.tablo.activeSelf);
		Assert.Equal("2", match.TimerTXT.text);
		Assert.NotEqual(start, cam.transform.localPosition);

		PlayerLoop.Run(48);
		Assert.Equal(5 * 50 * dt, scene.rend.GetPosition(1).x, 3);
		// After the 1 s shake, easing dt/2 a frame, the camera is about 1 - (1 - dt/2)^50 of the way to the offset.
		Assert.InRange(Vector3.Distance(start, cam.transform.localPosition) / off.magnitude, 0.36f, 0.43f);
		Assert.Equal(new[] { "1", "2" }, scene.animDroids.Played);
		Assert.True(scene.PS2.isPlaying && !scene.PS.isPlaying);
		// All five seated while the countdown runs: the ship waits for zero.
		Assert.True(match.TIMER > 0);
		Assert.Equal(5, match.ClonesIsReady);
		Assert.All(bots, b => Assert.True(b.ready && b.transform.parent == laat && !b.GetComponent<NavMeshAgent>().enabled && b.anim.GetInteger("idle") == 2));
		Assert.False(match.LAATAnim.enabled);

		PlayerLoop.Run(110);
		Assert.InRange(scene.rend.GetPosition(1).x, 15, 15 + 5 * dt);
		Assert.Equal("go", scene.animDroids.GetCurrentStateName());
		Assert.True(scene.PS.isPlaying);
		Assert.True(match.LAATAnim.enabled && !match.TimerTXT.enabled);

		// The shake lasts 1 s, then the camera eases back for 15 s.
		PlayerLoop.Run(700);
		Assert.True((cam.transform.localPosition - start).magnitude < 1e-3f);
		NoExceptions();
	}
}

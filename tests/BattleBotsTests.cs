using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene pieces the battle tests share.</summary>
static class Btl
{
	public static GameObject Go(string n, string tag = null, float x = 0, float z = 0, Transform parent = null)
	{
		var g = new GameObject(n);
		if (tag != null) g.tag = tag;
		g.transform.position = new Vector3(x, 0, z);
		if (parent) g.transform.SetParent(parent);
		return g;
	}
	public static GameObject Off(string n) { var g = Go(n); g.SetActive(false); return g; }
	public static T Put<T>(this GameObject g) where T : Component => g.AddComponent<T>();
	public static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(_ => new AudioClip()).ToArray();
	// Bolts are inert here (their flight and hits are the bolts job): what is fired is what the pool activates.
	public static POOLS Pool(string tag)
	{
		var p = Go(tag, tag).Put<POOLS>();
		var b = Off("bolt");
		b.Put<Laser_Hit_Of_Raycast>().enabled = false;
		p.Bullet = b.transform;
		p.Bullets = new Transform[16];
		return p;
	}
	public static Transform[] Shots(POOLS p) => p.Bullets.Where(t => t.gameObject.activeSelf).ToArray();
	public static Transform Point(GameObject body) { var t = Go(body.name + "sp", null, 0, 0, body.transform).transform; t.localPosition = new Vector3(0, .5f, 0); return t; }
	public static Mission_Manager Mission()
	{
		var g = Go("mission"); g.transform.position = new Vector3(0, 50, 0);
		g.Put<Camera>().enabled = false; g.Put<Animator>().enabled = false;
		var m = g.Put<Mission_Manager>();
		m.Count_Of_Teams = 10; m.OnPlay = true;
		m.droids = Go("ds").Put<Slider>(); m.clones = Go("cs").Put<Slider>();
		m.DroidsCount = Go("dt").Put<Text>(); m.ClonesCount = Go("ct").Put<Text>();
		m.aud = g.Put<AudioSource>(); m.clp1 = new AudioClip(); m.clp2 = new AudioClip();
		m.WINText = Off("win"); m.DeffeatText = Off("lost"); m.ReloadButton = Off("reload");
		m.PLayer = Go("player", "Player");
		m.PLayer.Put<Health>().IMG = new[] { Go("img").Put<Image>() };
		m.PLayer.Put<AudioSource>();
		var cam = Go("cam", "MainCamera"); cam.Put<Camera>(); cam.transform.position = new Vector3(5, 2, -3);
		Go("HUD");
		return m;
	}
}

public class BattleBotsTests : EngineTest
{
	static BOTS_II Bot(string n, bool droid, float z)
	{
		var g = Btl.Go(n, droid ? "droids" : "clones", 0, z);
		g.Put<CapsuleCollider>(); g.Put<NavMeshAgent>();
		var b = g.Put<BOTS_II>();
		b.Mine_STORONA = droid; b.RunSpeed = 4;
		b.anim = g.Put<Animator>(); b.AUD = g.Put<AudioSource>(); b.PS = g.Put<ParticleSystem>();
		b.ShootPoint = Btl.Point(g);
		b.CLP = Btl.Clips(7); b.DeathSounds = Btl.Clips(3); b.SeeTarget = Btl.Clips(6);
		return b;
	}

	[Fact]
	public void BattleBots()
	{
		var m = Btl.Mission();
		var pc = Btl.Pool("poolc"); var pd = Btl.Pool("poold");
		var cs = Btl.Go("cs", "cspwarn", -10, -5).transform; var ds = Btl.Go("ds", "dspwarn", 10, 40).transform;
		var c = Bot("C", false, 0); var d = Bot("D", true, 30);
		var last = d.gameObject.Put<LastDeath>();
		var wall = Btl.Go("wall", null, 0, 15); wall.Put<BoxCollider>().size = new Vector3(10, 10, 1);
		var agent = c.GetComponent<NavMeshAgent>();
		// The wall hides the enemy: the bot runs at RunSpeed toward the one droid.
		PlayerLoop.Run(50);
		Assert.Same(d.transform, c.OneTarget);
		Assert.Equal(c.RunSpeed, agent.speed);
		Assert.True(c.transform.position == new Vector3(0, 0, c.RunSpeed * 50 * 0.02f));
		Assert.Empty(Btl.Shots(pc));
		// In sight: both stop and fire, each at the other.
		wall.SetActive(false);
		PlayerLoop.Run(75);
		Assert.Equal(0, agent.speed);
		Assert.True(c.anim.GetBool("hensshoot"));
		Assert.Equal(2, c.anim.GetInteger("runtip"));
		Assert.All(Btl.Shots(pc), t => Assert.Equal("C", t.name));
		Assert.NotEmpty(Btl.Shots(pd));
		Assert.Contains(c.CLP[0], c.AUD.OneShots);
		Assert.True(c.PS.isPlaying && d.SEE);
		Assert.Same(c.transform, d.OneTarget);
		// Both die at 0, each scored to its team; they come back after 5 s.
		c.URN(c.health); d.URN(d.health);
		PlayerLoop.Step();
		last.AddLastTime();
		int n = m.Count_Of_Teams;
		Assert.Equal("" + (n - 1), m.ClonesCount.text);
		Assert.Equal("" + (n - 1), m.DroidsCount.text);
		Assert.Equal("dead", c.tag);
		Assert.True(c.anim.GetBool("death"));
		Assert.False(agent.enabled || c.GetComponent<CapsuleCollider>().enabled);
		PlayerLoop.Run(245);
		Assert.Equal("dead", d.tag);
		PlayerLoop.Run(10);
		Assert.Equal(255 * 0.02f, last.LH, 3);
		Assert.Equal(("clones", 200), (c.tag, c.health));
		Assert.Equal(("droids", 100), (d.tag, d.health));
		Assert.True(c.transform.position == cs.position && d.transform.position == ds.position);
		Assert.True(agent.enabled && !c.anim.GetBool("death"));
		// The droids' companion follows the clone, fires and punches it for 200.
		var k = Btl.Go("K", null, cs.position.x, cs.position.z - 10).Put<B_two>();
		var ka = k.gameObject.Put<Animator>();
		k.agent = k.gameObject.Put<NavMeshAgent>(); k.AUD = k.gameObject.Put<AudioSource>(); k.PS = k.gameObject.Put<ParticleSystem>();
		k.CLP = Btl.Clips(2); k.script2 = pd; k.ShootPoint = k.Head = Btl.Point(k.gameObject); k.Camera = Btl.Go("kcam").transform;
		k.Target = c.transform;
		PlayerLoop.Step();
		Assert.Equal(1, ka.GetInteger("muve"));
		PlayerLoop.Run(150);
		Assert.Equal(2, ka.GetInteger("muve"));
		Assert.True(k.Camera.position == k.Head.position);
		int fired = Btl.Shots(pd).Count(t => t.name == "K");
		k.Shoot(0);
		Assert.Equal(fired + 1, Btl.Shots(pd).Count(t => t.name == "K"));
		Assert.Equal(k.CLP[1], k.AUD.OneShots.Last());
		k.panch();
		Assert.Equal(0, c.health);
		Assert.Equal("NOD", c.anim.GetCurrentStateName());
		PlayerLoop.Step();
		Assert.Equal(0, ka.GetInteger("muve"));
		Assert.Equal("" + (n - 2), m.ClonesCount.text);
		Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("exception"));
	}
}

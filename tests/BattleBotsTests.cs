/*
 * Builds small battle scenes and runs bots through them frame by frame with PlayerLoop. BattleRig
 * supplies bolt pools whose template bolt is inactive and has its hit script disabled, so a shot
 * is just a pool slot turned active, and it supplies a mission manager wired to team sliders,
 * count texts, a player and a main camera. BattleBots takes one clone and one droid through four
 * stages: hidden behind a wall, in sight, killed and respawned, then attacked by a B_two
 * companion. BattleBotRoll starts the ROLL coroutine twice and reads the roll flag and the
 * Rigidbody's kinematic state. Within a test the frames already run carry over, so each later
 * assertion depends on the steps before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene pieces the battle tests share.</summary>
public abstract class BattleRig : EngineTest
{
	/// <summary>
	/// Deactivated right after creation, so the object only serves as a template or as hidden UI
	/// that the code under test may switch on.
	/// </summary>
	protected static GameObject Off(string n) { var g = Go(n); g.SetActive(false); return g; }
	// Bolts are inert here (BoltsTests covers their flight and hits): what is fired is what the pool activates.
	protected static POOLS BoltPool(string tag)
	{
		// Sixteen slots cap how many bolts from one pool can be active, and so counted by Shots,
		// at the same time.
		var p = Pool(tag, 16);
		var b = Off("bolt");
		b.Add<Laser_Hit_Of_Raycast>().enabled = false;
		p.Bullet = b.transform;
		return p;
	}
	/// <summary>
	/// A slot counts as fired only while its object is active; the tests tell shooters apart by the
	/// bolt's name.
	/// </summary>
	protected static Transform[] Shots(POOLS p) => p.Bullets.Where(t => t.gameObject.activeSelf).ToArray();
	/// <summary>
	/// As a child half a unit up, the point moves with the bot's body.
	/// </summary>
	protected static Transform Point(GameObject body) { var t = Go(body.name + "sp", default, body.transform).transform; t.localPosition = new Vector3(0, .5f, 0); return t; }
	protected static Mission_Manager MissionScene()
	{
		var g = Go("mission"); g.transform.position = new Vector3(0, 50, 0);
		g.Add<Camera>().enabled = false; g.Add<Animator>().enabled = false;
		var m = g.Add<Mission_Manager>();
		// Ten per team means the count texts read 9 after a team's first loss and 8 after its
		// second, as BattleBots asserts.
		m.Count_Of_Teams = 10; m.OnPlay = true;
		m.droids = Go("ds").Add<Slider>(); m.clones = Go("cs").Add<Slider>();
		m.DroidsCount = Go("dt").Add<Text>(); m.ClonesCount = Go("ct").Add<Text>();
		m.aud = g.Add<AudioSource>(); m.clp1 = new AudioClip(); m.clp2 = new AudioClip();
		m.WINText = Off("win"); m.DeffeatText = Off("lost"); m.ReloadButton = Off("reload");
		m.PLayer = Go("player", tag: "Player");
		m.PLayer.Add<Health>().IMG = new[] { Go("img").Add<Image>() };
		m.PLayer.Add<AudioSource>();
		var cam = Go("cam", tag: "MainCamera"); cam.Add<Camera>(); cam.transform.position = new Vector3(5, 2, -3);
		Go("HUD");
		return m;
	}
}

public class BattleBotsTests : BattleRig
{
	static BOTS_II Bot(string n, bool droid, float z)
	{
		var g = Go(n, new Vector3(0, 0, z), tag: droid ? "droids" : "clones");
		g.Add<CapsuleCollider>(); g.Add<NavMeshAgent>();
		var b = g.Add<BOTS_II>();
		b.Mine_STORONA = droid; b.RunSpeed = 4;
		b.anim = g.Add<Animator>(); b.AUD = g.Add<AudioSource>(); b.PS = g.Add<ParticleSystem>();
		b.ShootPoint = Point(g);
		b.CLP = Clips(7); b.DeathSounds = Clips(3); b.SeeTarget = Clips(6);
		return b;
	}

	[Fact]
	public void BattleBots()
	{
		var m = MissionScene();
		var pc = BoltPool("poolc"); var pd = BoltPool("poold");
		var cs = Go("cs", new Vector3(-10, 0, -5), tag: "cspwarn").transform; var ds = Go("ds", new Vector3(10, 0, 40), tag: "dspwarn").transform;
		var c = Bot("C", false, 0); var d = Bot("D", true, 30);
		var last = d.gameObject.Add<LastDeath>();
		var wall = Go("wall", new Vector3(0, 0, 15)); wall.Add<BoxCollider>().size = new Vector3(10, 10, 1);
		var agent = c.GetComponent<NavMeshAgent>();
		// The wall hides the enemy: the bot runs at RunSpeed toward the one droid.
		PlayerLoop.Run(50);
		Assert.Same(d.transform, c.OneTarget);
		Assert.Equal(c.RunSpeed, agent.speed);
		// Fifty steps of 0.02 s at RunSpeed 4 put the clone at z 4, moving straight toward the
		// droid at z 30.
		Assert.True(c.transform.position == new Vector3(0, 0, c.RunSpeed * 50 * 0.02f));
		Assert.Empty(Shots(pc));
		// In sight: both stop and fire, each at the other.
		wall.SetActive(false);
		PlayerLoop.Run(75);
		Assert.Equal(0, agent.speed);
		Assert.True(c.anim.GetBool("hensshoot"));
		Assert.Equal(2, c.anim.GetInteger("runtip"));
		// The clone fires only into pc, and every active bolt there carries its name.
		Assert.All(Shots(pc), t => Assert.Equal("C", t.name));
		Assert.NotEmpty(Shots(pd));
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
		// These 245 steps put the deaths 4.92 s back, just short of the 5 s respawn; the next 10
		// steps pass it.
		PlayerLoop.Run(245);
		Assert.Equal("dead", d.tag);
		PlayerLoop.Run(10);
		// AddLastTime ran after the first step, and 245 + 10 steps of 0.02 s give the 5.1 s
		// checked here.
		Assert.Equal(255 * 0.02f, last.LH, 3);
		Assert.Equal(("clones", 200), (c.tag, c.health));
		Assert.Equal(("droids", 100), (d.tag, d.health));
		Assert.True(c.transform.position == cs.position && d.transform.position == ds.position);
		Assert.True(agent.enabled && !c.anim.GetBool("death"));
		// The droids' companion follows the clone, fires and punches it for 200.
		var k = Go("K", new Vector3(cs.position.x, 0, cs.position.z - 10)).Add<B_two>();
		var ka = k.gameObject.Add<Animator>();
		k.agent = k.gameObject.Add<NavMeshAgent>(); k.AUD = k.gameObject.Add<AudioSource>(); k.PS = k.gameObject.Add<ParticleSystem>();
		k.CLP = Clips(2); k.script2 = pd; k.ShootPoint = k.Head = Point(k.gameObject); k.Camera = Go("kcam").transform;
		k.Target = c.transform;
		PlayerLoop.Step();
		Assert.Equal(1, ka.GetInteger("muve"));
		PlayerLoop.Run(150);
		Assert.Equal(2, ka.GetInteger("muve"));
		Assert.True(k.Camera.position == k.Head.position);
		int fired = Shots(pd).Count(t => t.name == "K");
		k.Shoot(0);
		// Because k.script2 is pd, one Shoot call adds exactly one K-named bolt to the droid pool.
		Assert.Equal(fired + 1, Shots(pd).Count(t => t.name == "K"));
		Assert.Equal(k.CLP[1], k.AUD.OneShots.Last());
		k.panch();
		Assert.Equal(0, c.health);
		Assert.Equal("NOD", c.anim.GetCurrentStateName());
		PlayerLoop.Step();
		Assert.Equal(0, ka.GetInteger("muve"));
		// This is the clones' second loss, so their counter drops from 9 to 8.
		Assert.Equal("" + (n - 2), m.ClonesCount.text);
		NoExceptions();
	}

	[Fact]
	public void BattleBotRoll()
	{
		BoltPool("poolc"); BoltPool("poold");
		var c = Bot("C", false, 0); Bot("D", true, 30);
		var rb = c.gameObject.Add<Rigidbody>();
		// The roll clip's event rolls the bot aside for 8 ticks of 0.1 s; then it stands kinematic.
		c.roll = true; c.StartCoroutine(c.ROLL());
		// Fifty-five steps are 1.1 s, past the 0.8 s that eight ticks of 0.1 s take.
		PlayerLoop.Run(55);
		Assert.True(!c.roll && rb.isKinematic);
		// A later roll, with the body free, lasts as long.
		c.roll = true; rb.isKinematic = false; c.StartCoroutine(c.ROLL());
		// Thirty-five steps are 0.7 s, short of 0.8 s, so the roll is still on; the next 20 bring
		// it past.
		PlayerLoop.Run(35);
		Assert.True(c.roll && !rb.isKinematic);
		PlayerLoop.Run(20);
		Assert.True(!c.roll && rb.isKinematic);
	}
}

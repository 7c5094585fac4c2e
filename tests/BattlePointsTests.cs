using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BattlePointsTests : BattleRig
{
	// A soldier: its body holds the team tag; a child point senses enemies through a wide trigger.
	static BOTS_Battle_Point Soldier(string n, string tag, float z, CommanderOfTeam boss)
	{
		var body = Go(n, new Vector3(0, 0, z), tag: tag);
		body.Add<CapsuleCollider>(); body.Add<Rigidbody>().isKinematic = true;
		var nav = body.Add<NavMeshAgent>(); nav.stoppingDistance = 15;
		var p = Go(n + "p", new Vector3(0, 0, z), body.transform);
		var sense = p.Add<SphereCollider>(); sense.isTrigger = true; sense.radius = 15;
		var bp = p.Add<BOTS_Battle_Point>();
		bp.Parrent = body.transform; bp.nav = nav; bp.Commander = boss; bp.ShootPoint = p.transform;
		bp.MainTarget = bp.Target = Go(n + "goal", new Vector3(0, 0, z)).transform;
		return bp;
	}

	/// <summary>Both bolt pools, and a clone at z 0 and a droid at z 13, each with a commander of two slots.</summary>
	static (POOLS, BOTS_Battle_Point, BOTS_Battle_Point) Duel()
	{
		var pc = BoltPool("poolc"); BoltPool("poold");
		var boss = Go("boss").Add<CommanderOfTeam>(); boss.Targets = new Transform[2];
		var dboss = Go("dboss").Add<CommanderOfTeam>(); dboss.Targets = new Transform[2];
		return (pc, Soldier("C", "clones", 0, boss), Soldier("D", "droids", 13, dboss));
	}

	[Fact]
	public void BattlePoints()
	{
		var (pc, c, d) = Duel();
		CommanderOfTeam boss = c.Commander, dboss = d.Commander;
		// Each senses the other, reports it to its commander, sees it down its ray and fires.
		PlayerLoop.Step();
		Assert.Same(d.Parrent, boss.Targets[0]);
		Assert.Same(c.Parrent, dboss.Targets[0]);
		Assert.Same(d.Parrent, c.Target);
		Assert.True(c.Shoot && d.Shoot);
		Assert.Single(Shots(pc), t => t.name == "Cp");
		PlayerLoop.Run(40);
		Assert.Equal(2, Shots(pc).Length);
		// Bolts hit as their flight would: 30 a hit while health lasts, the hit after it kills.
		int hits = 0;
		for (; d.Health > 0; hits++) d.Death();
		Assert.Equal((100 + 29) / 30, hits);
		Assert.Equal("droids", d.Parrent.tag);
		d.Death();
		var body = d.Parrent;
		Assert.Equal("dead", body.tag);
		var rb = body.GetComponent<Rigidbody>();
		Assert.False(rb.isKinematic);
		Assert.True(rb.velocity == body.forward * (-40 * Time.fixedDeltaTime));
		PlayerLoop.Run(50);
		Assert.True(d == null && body.GetComponent<NavMeshAgent>() == null);
		// The shooter stops on the dead enemy and forgets it.
		Assert.Equal(2, Shots(pc).Length);
		Assert.Null(c.BadBoy);
		// Free again, it takes up the next droid to come near.
		var e = Soldier("E", "droids", -8, dboss);
		PlayerLoop.Step();
		Assert.Same(e.Parrent, c.Target);
		Assert.Equal(3, Shots(pc).Length);
		NoExceptions();
	}

	[Fact]
	public void BattlePointTargets()
	{
		var (pc, c, _) = Duel();
		PlayerLoop.Step();
		// Sent back to its goal it ends its volley; the droid still in sight starts one new volley.
		c.BackOnMineTarget();
		PlayerLoop.Run(60);
		Assert.Equal(3, Shots(pc).Length);
		// A second droid comes near and falls: the clone goes on firing at the one it aims at.
		var e = Go("E", new Vector3(0, 0, -5), tag: "droids"); e.Add<CapsuleCollider>();
		PlayerLoop.Step();
		Assert.Same(e.transform, c.BadBoy);
		e.tag = "dead";
		PlayerLoop.Run(100);
		Assert.Equal(5, Shots(pc).Length);
		NoExceptions();
	}

	[Fact]
	public void BattlePointFriends()
	{
		var pc = BoltPool("poolc"); BoltPool("poold");
		var boss = Go("boss").Add<CommanderOfTeam>(); boss.Targets = new Transform[2];
		var b = Soldier("B", "clones", 0, boss); var a = Soldier("A", "clones", 5, boss);
		var x = Soldier("X", "droids", 10, Go("dboss").Add<CommanderOfTeam>());
		x.Commander.Targets = new Transform[1];
		// B senses the droid but its ray meets friend A in between: only A fires.
		PlayerLoop.Run(10);
		Assert.Same(x.Parrent, b.BadBoy);
		Assert.Same(x.Parrent, boss.Targets[0]);
		Assert.False(b.Shoot);
		Assert.True(a.Shoot);
		Assert.Equal("Ap", Assert.Single(Shots(pc)).name);
	}
}

using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CoverFightTests : BattleRig
{
	static BOTS_V Clone(string n, float z)
	{
		var g = Go(n, new Vector3(0, 0, z), tag: "clones");
		g.Add<CapsuleCollider>(); g.Add<Animator>(); g.Add<NavMeshAgent>();
		var v = g.Add<BOTS_V>();
		v.ShootPoint = Point(g);
		return v;
	}

	[Fact]
	public void CoverFight()
	{
		var pool = BoltPool("poolc");
		Go("front", tag: "front1");
		var zone = Go("zone");
		var box = zone.Add<BoxCollider>(); box.isTrigger = true; box.size = new Vector3(10, 4, 10);
		var u = zone.Add<ukritiya>();
		u.AllUkritiya = new[] { Go("1", new Vector3(-2, 0, 2)).transform, Go("2", new Vector3(2, 0, 2)).transform };
		u.Clones = new Transform[2]; u.Droids = new Transform[2];
		var menager = Go("menager").Add<UkritieMenager>();
		menager.All_UKRITIYA = new[] { zone.transform };
		var a = Clone("A", -10); var b = Clone("B", -20);
		var d = Go("D", new Vector3(0, 0, 30), tag: "droids"); d.Add<BoxCollider>();
		// The clones run to the front; entering the zone each takes the next free cover point.
		PlayerLoop.Run(400);
		Assert.Same(zone.transform, menager.MainFront);
		Assert.True(u.Clones.SequenceEqual(new[] { a.transform, b.transform }));
		Assert.True(u.AllUkritiya.SequenceEqual(new[] { a.RunTarget, b.RunTarget }));
		Assert.True(a.transform.position == a.RunTarget.position && b.transform.position == b.RunTarget.position);
		Assert.True(a.GetComponent<Animator>().GetBool("ukr") && a.GoOnUkritie);
		// A droid entering the zone becomes the target of the clone in its slot, then of the others.
		d.transform.position = new Vector3(0, 0, 4.8f);
		PlayerLoop.Run(10);
		Assert.Same(d.transform, u.Droids[0]);
		Assert.All(new[] { a, b }, v => Assert.Same(d.transform, v.ShootTarget));
		var an = a.GetComponent<Animator>();
		Assert.Equal((1, 2), (an.GetInteger("attack"), b.GetComponent<Animator>().GetInteger("attack")));
		Assert.Equal(1f, an.GetLayerWeight(1));
		// The attack clip's event fires one burst of 11 bolts at the droid.
		a.WheryShoot();
		Assert.True(a.OpenFire);
		PlayerLoop.Run(275);
		Assert.Equal(11, Shots(pool).Count(t => t.name == "A"));
		Assert.Equal((0, 0f), (an.GetInteger("attack"), an.GetLayerWeight(1)));
		Assert.False(a.OpenFire);
		Assert.Equal(Vector3.Distance(zone.transform.position, d.transform.position), u.Dist);
		NoExceptions();
	}

	[Fact]
	public void CoverBeforeClones()
	{
		var zone = Go("zone");
		var box = zone.Add<BoxCollider>(); box.isTrigger = true; box.size = new Vector3(10, 4, 10);
		var u = zone.Add<ukritiya>();
		u.Clones = new Transform[1]; u.Droids = new Transform[1];
		// A droid reaching cover before any clone is held there for the clones to come.
		var d = Go("D", new Vector3(0, 0, 4), tag: "droids"); d.Add<BoxCollider>();
		PlayerLoop.Step();
		Assert.Same(d.transform, u.Droids[0]);
		NoExceptions();
	}
}

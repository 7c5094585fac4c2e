using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CoverFightTests : EngineTest
{
	static BOTS_V Clone(string n, float z)
	{
		var g = Btl.Go(n, "clones", 0, z);
		g.Put<CapsuleCollider>(); g.Put<Animator>(); g.Put<NavMeshAgent>();
		var v = g.Put<BOTS_V>();
		v.ShootPoint = Btl.Point(g);
		return v;
	}

	[Fact]
	public void CoverFight()
	{
		var pool = Btl.Pool("poolc");
		Btl.Go("front", "front1");
		var zone = Btl.Go("zone");
		var box = zone.Put<BoxCollider>(); box.isTrigger = true; box.size = new Vector3(10, 4, 10);
		var u = zone.Put<ukritiya>();
		u.AllUkritiya = new[] { Btl.Go("1", null, -2, 2).transform, Btl.Go("2", null, 2, 2).transform };
		u.Clones = new Transform[2]; u.Droids = new Transform[2];
		var menager = Btl.Go("menager").Put<UkritieMenager>();
		menager.All_UKRITIYA = new[] { zone.transform };
		var a = Clone("A", -10); var b = Clone("B", -20);
		var d = Btl.Go("D", "droids", 0, 30); d.Put<BoxCollider>();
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
		Assert.Equal(11, Btl.Shots(pool).Count(t => t.name == "A"));
		Assert.Equal((0, 0f), (an.GetInteger("attack"), an.GetLayerWeight(1)));
		Assert.False(a.OpenFire);
		Assert.Equal(Vector3.Distance(zone.transform.position, d.transform.position), u.Dist);
		Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("exception"));
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

public class BoltsTests : PlayerRig
{
	[Fact]
	public void Bolts()
	{
		Player("clones");
		var wall = Box(new Vector3(0, 1.5f, 20), new Vector3(10, 10, 1), "wall");
		var droid = Bot(true, 10, hp.transform);
		PlayerLoop.Step();
		float full = hp.health;
		Until(() => hp.health < full);
		Assert.Equal(full - 30, hp.health);
		Assert.Equal((full - 30) / full, hp.HealthSee.fillAmount);
		// The droid's pool hands out slot 1 first and names the bolt after its shooter.
		Assert.Equal(droid.name, droid.script2.Bullets[1].name);

		// A shotgun's pellets hurt the droid the same 30, as the engine reports their collision.
		int left = droid.health - 30;
		Go("shotgun").AddComponent<KARTECHNICA>().SendMessage("OnParticleCollision", droid.gameObject);
		Assert.Equal(left, droid.health);
		int hits = Mathf.CeilToInt(left / 30f);
		pers.OnPointerDown(At(0, 0));
		PlayerLoop.Run(Per * (hits - 1));
		pers.OnPointerUp(At(0, 0));
		PlayerLoop.Run(10);
		var heard = pers.Shoot_Sound.OneShots;
		Assert.Equal(left - 30 * (hits - 1), droid.health);
		Assert.Equal(hits - 1, heard.Count(c => c == pers.Sounds[2]));
		Assert.DoesNotContain(pers.Sounds[3], heard);

		pers.OnPointerDown(At(0, 0));
		PlayerLoop.Run(Per);
		pers.OnPointerUp(At(0, 0));
		PlayerLoop.Run(20);
		Assert.Contains(pers.Sounds[3], heard);
		Assert.Equal("hit2", pers.anim_Hit.GetCurrentStateName(0));
		Assert.Equal("dead", droid.tag);
		// Every bolt flies on through the droid and marks the wall, cycling the two decal slots.
		var decals = GameObject.FindWithTag("decalpool").GetComponent<POOLS>();
		Assert.Equal(heard.Count(c => c == guns[0].ЗвукВыстрела) % 2, decals.Nomer);
		Assert.All(decals.Bullets, d => Assert.True(d.parent == wall.transform && d.lossyScale == Vector3.one * 0.5f));

		var pool = Go("pool").AddComponent<bullet_pool>();
		pool.pools = new() { new bullet_pool.Pool { tag = "shell", bullet = Go("Shell", default, prefabs), count = 2 } };
		PlayerLoop.Step();
		var first = bullet_pool.Instance.GetBulletFromPool("shell", Vector3.up, Quaternion.identity);
		bullet_pool.Instance.GetBulletFromPool("shell", Vector3.up, Quaternion.identity);
		Assert.Same(first, bullet_pool.Instance.GetBulletFromPool("shell", Vector3.one, Quaternion.identity));
		Assert.True(first.activeSelf && first.transform.position == Vector3.one);
		Assert.Null(bullet_pool.Instance.GetBulletFromPool("none", Vector3.up, Quaternion.identity));
		NoExceptions();
	}

	[Fact]
	public void BotKillTurnsShooter()
	{
		var clone = Bot(false, 0, null);
		var droid = Bot(true, 10, clone.transform);
		clone.OneTarget = droid.transform;
		// The clone's pooled bolts wear down the droid; only the killing one sends the shooter looking again.
		Until(() => clone.anim.Played.Contains("find"));
		Assert.Equal("dead", droid.tag);
		Assert.True(clone.health > 0);
	}
}

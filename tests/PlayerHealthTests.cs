using UnityEngine;
using Xunit;

public class PlayerHealthTests : PlayerRig
{
	[Fact]
	public void PlayerHealth()
	{
		Player("Player");
		var pit = Box(new Vector3(0, -10, 0), new Vector3(100, 1, 100), "pit");
		pit.isTrigger = true;
		pit.gameObject.AddComponent<Kill_Zone>();
		PlayerLoop.Run(2);
		var body = hp.transform;
		var spawn = body.position;
		float full = hp.ONE_Percent * 100;

		// A roll lowers the hands and holds for RollTime, then ends.
		stick.OnPointerDown(At(100, 100));
		stick.OnDrag(At(150, 100));
		PlayerLoop.Run(2);
		stick.Roll();
		int rollFrames = (int)(hp.RollTime / 0.02f);
		PlayerLoop.Run(rollFrames - 2);
		Assert.True(hp.roll);
		Assert.Equal(0, anim.GetLayerWeight(1));
		PlayerLoop.Run(3);
		Assert.False(hp.roll);
		Assert.Equal(1, anim.GetLayerWeight(1));
		stick.OnPointerUp(At(150, 100));

		// Hurt, then pushed over the edge: the kill zone brings the player back whole at the spawn.
		hp.URN(30);
		Assert.Equal(full - 30, hp.health);
		Assert.Equal((full - 30) / full, hp.HealthSee.fillAmount);
		Assert.Equal("" + (full - 30), hp.Text_Health.text);
		body.position = new Vector3(30, 0, 0);
		Until(() => hp.health == full);
		Assert.True(body.position == spawn);

		// Knock-down events of the clip: down, then up; a dead player is not knocked down.
		hp.DOWN_UP(1);
		PlayerLoop.Run(10);
		Assert.True(hp.OnDown);
		hp.DOWN_UP(2);
		Assert.False(hp.OnDown);

		// Death hides the HUD, refills spare ammo and lies down; five seconds later the player respawns.
		while (hp.health > 0) hp.URN(30);
		hp.DOWN_UP(1);
		Assert.False(hp.OnDown);
		float died = Time.time;
		PlayerLoop.Step();
		Assert.False(hp.IMG[0].enabled);
		Assert.True(anim.GetBool("death"));
		Assert.All(guns, g => Assert.Equal(g.Максимальное_Количество_Зарядов_в_обойме * 5, g.Всего_Зарядов));
		Until(() => hp.health > 0);
		Assert.True(Time.time - died > 5);
		Assert.True(hp.IMG[0].enabled && !anim.GetBool("death") && hp.HealthSee.fillAmount == 1);
		Assert.True(body.position == spawn);
		NoExceptions();
	}
}

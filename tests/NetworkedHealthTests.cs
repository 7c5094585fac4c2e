/*
 * Drives the networked health component on a host through naming, damage, knock-down, a hit on
 * another player, state sync to a copy, death and respawn, and checks each visible effect. Player
 * builds each player object with every field the component reads, then activates it and registers
 * it for a connection, so the object is only switched on once fully wired. One loop step after
 * both players exist lets their start-up code name them and read the nickname preference.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class NetworkedHealthTests : EngineTest
{
	/// <summary>
	/// Connection 0 becomes the local player and any other number a remote one; ONE_Percent = 2
	/// makes full health 2 × 100 = 200, which the later assertions rely on.
	/// </summary>
	static Health_MULTIPLAYER Player(int conn, Vector3 at)
	{
		var h = Make<Health_MULTIPLAYER>();
		h.gameObject.AddComponent<NetworkIdentity>();
		h.transform.position = at;
		h.IMG = new[] { Net.Child(h, "bar").AddComponent<Image>() };
		h.ONE_Percent = 2;
		h.GunPos = new Vector3(0.1f, 0.2f, 0.3f);
		h.spawn = new Vector3(7, 0, 7);
		Net.Fill(h).PlayerSettings.IsLocal = conn == 0;
		h.Script4 = h.gameObject.AddComponent<example>();
		h.Script4.KickPoint = Net.Child(h, "sword").transform;
		h.Script4.KickPoint.localPosition = Vector3.forward;
		h.gameObject.AddComponent<BoxCollider>();
		// The menu starts hidden so the later check that death brings it up after a delay has
		// something to detect.
		h.MENUSET.SetActive(false);
		h.gameObject.SetActive(true);
		// Registered last, after the object is active and every reference is set.
		NetworkServer.AddPlayerForConnection(new NetworkConnection(conn), h.gameObject, 0);
		return h;
	}

	[Fact]
	public void NetworkedHealth()
	{
		Net.Host();
		Net.Pool();
		PlayerPrefs.SetString("nickname", "Вася");
		var h = Player(0, Vector3.zero);
		var foe = Player(1, new Vector3(0, 0, 2.5f));
		PlayerLoop.Step();
		Assert.Equal("Player " + h.netId, h.name);
		Assert.Equal("Вася", h.TextName);
		// A client's own copy sends its nickname to the server copy, whose label shows it.
		PlayerPrefs.SetString("nickname", "Петя");
		// With true, Net.Copy gives the client-owned copy; it is destroyed after the check so it
		// plays no part in later steps.
		var mine = Net.Copy(foe.gameObject, foe.gameObject, true);
		PlayerLoop.Step();
		Assert.Equal(("Петя", "Петя"), (foe.TextName, foe.NICKNAME_VIZ.text));
		Object.Destroy(mine);

		h.URN(50);
		Assert.Equal(200 - 50, h.health);
		// With 150 left and ONE_Percent 2, the bar fill is 150 / (2 × 100) = 0.75.
		Assert.Equal(h.health / (h.ONE_Percent * 100), h.HealthSee.fillAmount);
		Assert.Equal("" + h.health, h.Text_Health.text);
		// Exactly one clip was played, and it must be one of the clips from index 6 onward.
		Assert.Contains(h.Shoot_Sound.OneShots.Single(), h.CLP.Skip(6));

		// Argument 1 knocks the player down and hides the health bar image; argument 2 stands it
		// up and shows the image again.
		h.DOWN_UP(1);
		Assert.True(h.Script3.Down && h.Script.Down && !h.IMG[0].enabled);
		h.DOWN_UP(2);
		Assert.True(!h.Script3.Down && !h.Script.Down && h.IMG[0].enabled);

		// The foe placed 2.5 units ahead takes the 40 damage, dropping from 200 to 160.
		h.LigtSiber(40);
		Assert.Equal(200 - 40, foe.health);

		// The spawn carries the name; a later hit reaches the other copy through the update.
		var copy = Make<Health_MULTIPLAYER>();
		copy.NICKNAME_VIZ = Net.Child(copy, "label").AddComponent<Text>();
		// true carries the initial spawn state, false a later update.
		Net.Sync(h, true, copy);
		Assert.Equal(h.TextName, copy.TextName);
		h.URN(15);
		Net.Sync(h, false, copy);
		Assert.Equal((h.health, h.TextName), (copy.health, copy.NICKNAME_VIZ.text));
		// A second component carries its own synced value: NetworkHP set on the sender arrives as
		// HP on the copy.
		var hp = h.gameObject.AddComponent<Multiplayer_Health>();
		var hpCopy = copy.gameObject.AddComponent<Multiplayer_Health>();
		hp.NetworkHP = h.health;
		Net.Sync(hp, false, hpCopy);
		Assert.Equal(h.health, hpCopy.HP);

		// Damage equal to the remaining health kills; 4.5 s at 0.02 a step is 225 steps, after
		// which the dead state shows but the menu is still hidden.
		h.URN((int)h.health);
		PlayerLoop.Run((int)(4.5f / 0.02f));
		Assert.True(!h.IMG[0].enabled && h.CompareTag("dead") && h.DeathCamAnim.GetBool("death") && !h.GUN.isKinematic);
		Assert.False(h.MENUSET.activeSelf);
		// 50 more steps, one more second, pass the menu delay: the menu appears, the player camera
		// turns off and the gun is kinematic again at GunPos.
		PlayerLoop.Run((int)(1 / 0.02f));
		Assert.True(h.MENUSET.activeSelf && !h.PlayerCam.activeSelf && h.GUN.isKinematic);
		Assert.Equal(h.GunPos, h.GUN.transform.localPosition);

		// With tipGun 4, SPAWN_PLAYER sets ONE_Percent to 6, so full health changes while the bar
		// fill resets to 1.
		h.Script.tipGun = 4;
		h.SPAWN_PLAYER();
		Assert.Equal(6, h.ONE_Percent);
		Assert.Equal(1, h.HealthSee.fillAmount);
		Assert.Equal(h.spawn, h.transform.position);
		Assert.True(h.IMG[0].enabled && h.CompareTag("clones") && !h.MENUSET.activeSelf && h.PlayerCam.activeSelf && h.timer == 0);
		NoExceptions(errors: true);
	}
}

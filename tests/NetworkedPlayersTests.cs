/*
 * Checks how a networked player prefab splits into its local and remote forms and how movement on
 * the owning client reaches the others. The prefab is built inactive with every child and
 * component the setup script needs, then spawned on the host for connection 1 and copied twice:
 * once as the owner's copy and once as a third player's view. After a step the owner keeps input
 * and camera while the remote copies drop them; then synced values travel from the server copy to
 * the other copy, and the disconnect call ends the session.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkedPlayersTests : EngineTest
{
	[Fact]
	public void NetworkedPlayers()
	{
		Net.Host();
		new GameObject("texts").AddComponent<TextsLook>();
		var prefab = new GameObject("Player");
		// Kept inactive so no copy runs its start-up code before every reference is wired.
		prefab.SetActive(false);
		prefab.AddComponent<NetworkIdentity>();
		var anim = prefab.AddComponent<Animator>();
		var setup = prefab.AddComponent<Playersetup>();
		setup.Input = Net.Child(setup, "input");
		setup.Cam = Net.Child(setup, "cam");
		setup.Cam_Of_Death = Net.Child(setup, "death cam");
		setup.Input.SetActive(false);
		setup.Cam.SetActive(false);
		setup.script = Net.Child(setup, "pers").AddComponent<Offline_Pers>();
		setup.script.enabled = false;
		prefab.AddComponent<Sinhronization>().Rot_Obj = Net.Child(setup, "look").transform;
		prefab.AddComponent<Sinhronization2>().anim = anim;

		// A joined client's player: its server copy on the host, its own copy, and a third player's view of it.
		var server = Net.Spawn(prefab, 1);
		var mine = Net.Copy(prefab, server, true);
		var other = Net.Copy(prefab, server, false);
		var pos = new Vector3(3, 0, 4);
		var turn = Quaternion.Euler(0, 90, 0);
		var look = Quaternion.Euler(20, 0, 0);
		mine.transform.position = pos;
		mine.transform.rotation = turn;
		mine.GetComponent<Sinhronization>().Rot_Obj.rotation = look;
		mine.GetComponent<Animator>().SetFloat("vzglad", -30);
		PlayerLoop.Step();

		var own = mine.GetComponent<Playersetup>();
		Assert.True(own.IsLocal && own.Input.activeSelf && own.Cam.activeSelf);
		Assert.Equal(0, mine.GetComponent<Animator>().GetLayerWeight(2));
		foreach (var remote in new[] { server, other })
		{
			var s = remote.GetComponent<Playersetup>();
			Assert.True(!s.IsLocal && s.script.Multiplayer && s.Input == null && s.Cam == null && s.Cam_Of_Death == null);
			Assert.Equal(1, remote.GetComponent<Animator>().GetLayerWeight(2));
		}

		// The commands set the server copy's synced values; its OnSerialize carries them to the other copy.
		Net.Sync(server.GetComponent<Sinhronization>(), false, other.GetComponent<Sinhronization>());
		Net.Sync(server.GetComponent<Sinhronization2>(), false, other.GetComponent<Sinhronization2>());
		PlayerLoop.Step();
		// Remote copies ease toward the synced values at 10 times the 0.02 step, k = 0.2 per step;
		// position is expected after two eases (zero to 0.2·pos, then toward pos), rotations after
		// one.
		float k = 10 * 0.02f;
		foreach (var remote in new[] { server, other })
		{
			Assert.True((remote.transform.position - Vector3.Lerp(Vector3.Lerp(Vector3.zero, pos, k), pos, k)).magnitude < 1e-4f);
			Assert.True(Quaternion.Angle(remote.transform.rotation, Quaternion.Slerp(Quaternion.identity, turn, k)) < 0.01f);
			Assert.True(Quaternion.Angle(remote.GetComponent<Sinhronization>().Rot_Obj.localRotation, Quaternion.Slerp(Quaternion.identity, look, k)) < 0.01f);
			Assert.Equal(-30, remote.GetComponent<Animator>().GetFloat("vzglad"));
		}
		// The owner's transform is not pulled back by the smoothing that moves the remote copies.
		Assert.Equal(pos, mine.transform.position);

		mine.GetComponent<Sinhronization2>().Discon();
		Assert.False(NetworkClient.active);
		// Disconnecting stops the client and requests scene index 1.
		Assert.Equal(1, Application.RequestedScene);
		NoExceptions(errors: true);
	}
}

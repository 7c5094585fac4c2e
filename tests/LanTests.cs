using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene building shared by the networked-mode tests.</summary>
static class Net
{
	public static NetworkManager Host()
	{
		var nm = new GameObject("Server").AddComponent<NetworkManager>();
		nm.StartHost();
		return nm;
	}

	public static T Set<T>(T o, string field, object value)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
		return o;
	}

	public static GameObject Child(Component parent, string name)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>The server copy of a player for connection conn (0: the host's own, a local player).</summary>
	public static GameObject Spawn(GameObject prefab, int conn)
	{
		var s = UnityEngine.Object.Instantiate(prefab);
		s.SetActive(true);
		NetworkServer.AddPlayerForConnection(new NetworkConnection(conn), s, 0);
		return s;
	}

	/// <summary>A pure client's copy of a spawned object, as the engine makes it on that client.</summary>
	public static GameObject Copy(GameObject prefab, GameObject server, bool local)
	{
		var c = NetworkClient.SpawnCopy(prefab, server.GetComponent<NetworkIdentity>().netId, local);
		c.SetActive(true);
		return c;
	}

	/// <summary>
	/// What the transport does: one copy's OnSerialize read by the others' OnDeserialize; after an
	/// update (not the initial state) the engine clears the sender's dirty bits.
	/// </summary>
	public static bool Sync(NetworkBehaviour from, bool initial, params NetworkBehaviour[] to)
	{
		var w = new NetworkWriter();
		bool changed = from.OnSerialize(w, initial);
		if (!initial) from.ClearAllDirtyBits();
		foreach (var c in to) c.OnDeserialize(new NetworkReader(w), initial);
		return changed;
	}

	/// <summary>Fills unset public references with plain objects, as a scene would; the scripts' own parts stay switched off.</summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			var t = f.FieldType;
			if (f.GetValue(c) != null) continue;
			object v = t == typeof(GameObject) ? new GameObject(f.Name)
				: t == typeof(Transform) ? new GameObject(f.Name).transform
				: t == typeof(AudioClip[]) ? Enumerable.Range(0, 9).Select(i => new AudioClip()).ToArray()
				: t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
				: typeof(Component).IsAssignableFrom(t) ? new GameObject(f.Name).AddComponent(t) : null;
			if (v is MonoBehaviour b && t.Assembly == typeof(CHAT).Assembly) b.enabled = false;
			f.SetValue(c, v);
		}
		return c;
	}

	public static POOLS Pool() { return Fill(new GameObject("pool") { tag = "poolc" }.AddComponent<POOLS>()); }
}

public class LanTests : EngineTest
{
	[Fact]
	public void LanHostAndJoin()
	{
		var si = Make<ServerInput>("Server");
		var nm = si.gameObject.AddComponent<NetworkManager>();
		si.anim = new GameObject("menu").AddComponent<Animator>();
		si.IF = new GameObject("ip field").AddComponent<InputField>();
		si.IP_Address = new GameObject("ip label").AddComponent<Text>();
		si.gameObject.SetActive(true);
		PlayerLoop.Step();
		var ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork);
		Assert.Equal("Ваш локальный IP Address : <color=lime>" + ip + " </color>", si.IP_Address.text);

		si.IF.text = "127.0.0.1";
		si.SetIP();
		Assert.Equal(si.IF.text, nm.networkAddress);
		Assert.Equal(si.IF.text, nm.serverBindAddress);

		si.Play(2);
		Assert.True(NetworkServer.active && NetworkClient.active);
		PlayerLoop.Run(3);
		Assert.Equal(new[] { "play" }, si.anim.Played);

		si.Play(3);
		Assert.False(nm.isNetworkActive || NetworkServer.active || NetworkClient.active);
		PlayerLoop.Run(3);
		Assert.Single(si.anim.Played);

		si.Play(1);
		Assert.True(NetworkClient.active && !NetworkServer.active);
		PlayerLoop.Run(3);
		Assert.Equal(2, si.anim.Played.Count);
		NoExceptions(errors: true);
	}
}

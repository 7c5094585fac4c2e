/*
 * Tests the networked CHAT component through the Net helper. Scene starts a host and builds an
 * inactive chat prefab with a text template, a content holder and a scrollbar. It then spawns the
 * server copy and makes n client copies of the prefab. Say adds a line on the server copy, checks
 * that one sync carries it and that a second sync carries nothing, then runs three frames so every
 * copy builds the line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class ChatTests : EngineTest
{
	GameObject prefab, server;

	/// <summary>The host's server copy (also its client's) and n pure clients' copies.</summary>
	CHAT[] Scene(int n)
	{
		Net.Host();
		var sms = new GameObject("SMS");
		Net.Child(sms.transform, "text").AddComponent<Text>();
		prefab = new GameObject("Chat");
		// Kept inactive, so the prefab's own CHAT never runs; only the instantiated server copy is
		// switched on.
		prefab.SetActive(false);
		prefab.AddComponent<NetworkIdentity>();
		var chat = prefab.AddComponent<CHAT>();
		chat.GetText = "";
		chat.SMS = sms;
		chat.chat = Net.Child(chat, "content").transform;
		chat.SB = Net.Child(chat, "scrollbar").AddComponent<Scrollbar>();
		server = Object.Instantiate(prefab);
		server.SetActive(true);
		NetworkServer.Spawn(server);
		var copies = Enumerable.Range(0, n).Select(i => Net.Copy(prefab, server, false).GetComponent<CHAT>());
		return copies.Prepend(server.GetComponent<CHAT>()).ToArray();
	}

	static void Say(CHAT[] copies, string text)
	{
		copies[0].AddSMS(text);
		// The line goes out in the next update; an update with no change carries nothing.
		Assert.True(Net.Sync(copies[0], false, copies.Skip(1).ToArray()));
		Assert.False(Net.Sync(copies[0], false));
		PlayerLoop.Run(3);
	}

	[Fact]
	public void Chat()
	{
		var copies = Scene(2);
		PlayerLoop.Step();
		Say(copies, "Привет");
		foreach (var c in copies)
		{
			Assert.Equal(1, c.chat.childCount);
			Assert.Equal("Привет", c.chat.GetChild(0).GetComponentInChildren<Text>().text);
			// Each shown line raises the content by 100, so one line gives y 100.
			Assert.Equal(100, c.chat.localPosition.y);
			Assert.False(c.GoLast);
		}
		NoExceptions(errors: true);
	}

	[Fact]
	public void ChatLateJoinerAndScrolledUp()
	{
		var copies = Scene(1);
		PlayerLoop.Step();
		Say(copies, "Привет");
		var late = Net.Copy(prefab, server, false).GetComponent<CHAT>();
		// Even after a full sync, the late copy shows no lines, so earlier lines are not replayed
		// to it.
		Net.Sync(copies[0], true, late);
		PlayerLoop.Step();
		Assert.Equal(0, late.chat.childCount);
		copies[1].SB.value = 1;
		Say(copies.Append(late).ToArray(), "Пока");
		Assert.Equal(new[] { 2, 2, 1 }, copies.Append(late).Select(c => c.chat.childCount));
		// The scrolled-up copy holds two lines but stays at y 100, while the server copy moves to
		// 200; the late copy holds only one line.
		Assert.Equal(new[] { 200f, 100f, 100f }, copies.Append(late).Select(c => c.chat.localPosition.y));
	}
}

/*
 * Runs a room's life in one process: the join panel's status with no rooms, creating a four-slot
 * room as host, listing it, joining it, and a failed list request. Private fields are set by name
 * through Net.Set, and each refresh shows a loading status that the next step replaces.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;
using Xunit;

public class RoomsTests : EngineTest
{
	[Fact]
	public void Rooms()
	{
		// One process plays the host and the player who joins its room.
		var nm = new GameObject("Server").AddComponent<NetworkManager>();
		var host = Net.Set(new GameObject("host").AddComponent<HostGame>(), "roomSize", 4u);
		var item = new GameObject("room").AddComponent<RoomListItem>();
		Net.Set(item, "roomNameText", Net.Child(item, "label").AddComponent<Text>());
		var join = Make<JoinGame>();
		var status = new GameObject("status").AddComponent<Text>();
		var list = new GameObject("list").transform;
		Net.Set(join, "status", status);
		Net.Set(join, "roomListItemPrefab", item.gameObject);
		Net.Set(join, "roomListParent", list);
		join.gameObject.SetActive(true);
		PlayerLoop.Step();
		Assert.Equal("Сейчас нет комнат", status.text);

		host.SetRoomName("Арена");
		host.CreateRoom();
		PlayerLoop.Step();
		Assert.True(NetworkServer.active && nm.isNetworkActive);

		join.RefreshRoomList();
		Assert.Equal("Загрузка...", status.text);
		PlayerLoop.Step();
		Assert.Equal("", status.text);
		Assert.Equal("Арена (1/4)", Label(list));

		list.GetChild(0).GetComponent<RoomListItem>().JoinRoom();
		// Joining shows a bracketed countdown from 10; after about 9 seconds it is still counting,
		// and 2 more seconds later the room lists 2 of 4 players.
		Assert.Equal("(10)", status.text);
		PlayerLoop.Step();
		PlayerLoop.Run((int)(9 / 0.02f));
		Assert.StartsWith("(", status.text);
		PlayerLoop.Run((int)(2 / 0.02f));
		Assert.Equal("Арена (2/4)", Label(list));

		NetworkMatch.ServiceAvailable = false;
		join.RefreshRoomList();
		PlayerLoop.Step();
		Assert.Equal("Не удалось получить список", status.text);
		Assert.Equal(0, list.childCount);
		NoExceptions(errors: true);
	}

	/// <summary>
	/// Asserts the list holds exactly one item and returns that item's label text.
	/// </summary>
	static string Label(Transform list)
	{
		Assert.Equal(1, list.childCount);
		return list.GetChild(0).GetComponentInChildren<Text>().text;
	}
}

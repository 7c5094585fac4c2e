// Stand-in for the game engine's old networking layer (not the engine): the matchmaker, answered from an in-process room list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
	public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}

namespace UnityEngine.Networking.Match
{
	public class MatchInfo
	{
		public NetworkID networkId { get; set; }
		public string address { get; set; }
		public int port { get; set; }
	}

	public class MatchInfoSnapshot
	{
		public NetworkID networkId { get; set; }
		public string name { get; set; }
		public int maxSize { get; set; }
		public int currentSize { get; set; }
		public bool isPrivate { get; set; }
	}

	/// <summary>
	/// Requests are answered from a static room list that stands in for the matchmaking service,
	/// one coroutine step later (see Answer); PlayerLoop.Reset empties it.
	/// </summary>
	public class NetworkMatch : MonoBehaviour
	{
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		class Room { public MatchInfoSnapshot info; public string password; public bool advertise; public string address; }
		static readonly List<Room> rooms = new List<Room>();
		static ulong lastId;
		/// <summary>Stand-in only: false makes every request fail (success false, an error text, no data).</summary>
		public static bool ServiceAvailable = true;
		const string Unavailable = "Matchmaking service unavailable";

		internal static void ResetService()
		{
			rooms.Clear();
			lastId = 0;
			ServiceAvailable = true;
		}

		public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return Answer(() =>
			{
				if (!ServiceAvailable) { callback?.Invoke(false, Unavailable, null); return; }
				var room = new Room
				{
					info = new MatchInfoSnapshot { networkId = (NetworkID)(++lastId), name = matchName ?? "", maxSize = (int)Math.Min(matchSize, int.MaxValue), currentSize = 1, isPrivate = !string.IsNullOrEmpty(matchPassword) },
					password = matchPassword ?? "",
					advertise = matchAdvertise,
					address = string.IsNullOrEmpty(publicClientAddress) ? "localhost" : publicClientAddress,
				};
				rooms.Add(room);
				callback?.Invoke(true, "", Info(room));
			});
		}

		public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
			return Answer(() =>
			{
				if (!ServiceAvailable) { callback?.Invoke(false, Unavailable, null); return; }
				var found = rooms.Where(r => r.advertise && r.info.name.Contains(matchNameFilter ?? "") && !(filterOutPrivateMatchesFromResults && r.info.isPrivate))
					.Skip(Math.Max(0, startPageNumber) * Math.Max(0, resultPageSize)).Take(Math.Max(0, resultPageSize))
					.Select(r => new MatchInfoSnapshot { networkId = r.info.networkId, name = r.info.name, maxSize = r.info.maxSize, currentSize = r.info.currentSize, isPrivate = r.info.isPrivate })
					.ToList();
				callback?.Invoke(true, "", found);
			});
		}

		public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return Answer(() =>
			{
				if (!ServiceAvailable) { callback?.Invoke(false, Unavailable, null); return; }
				var room = rooms.FirstOrDefault(r => r.info.networkId == netId);
				string error = room == null ? "Match not found"
					: room.info.currentSize >= room.info.maxSize ? "Match is full"
					: room.password != (matchPassword ?? "") ? "Wrong password" : null;
				if (error != null) { callback?.Invoke(false, error, null); return; }
				room.info.currentSize++;
				callback?.Invoke(true, "", Info(room));
			});
		}

		/// <summary>The service answers as a web request would: not inside the call, but in the coroutine step of this frame (the next frame when asked between frames).</summary>
		Coroutine Answer(Action reply) { return StartCoroutine(Reply(reply)); }
		static IEnumerator Reply(Action reply) { yield return null; reply(); }

		static MatchInfo Info(Room room) { return new MatchInfo { networkId = room.info.networkId, address = room.address, port = 7777 }; }

		/// <summary>A joined client left (NetworkManager.StopClient).</summary>
		internal static void Leave(NetworkID netId)
		{
			var room = rooms.FirstOrDefault(r => r.info.networkId == netId);
			if (room != null && room.info.currentSize > 1) room.info.currentSize--;
		}

		/// <summary>The host stopped (NetworkManager.StopServer): its room goes.</summary>
		internal static void Remove(NetworkID netId) { rooms.RemoveAll(r => r.info.networkId == netId); }
	}
}

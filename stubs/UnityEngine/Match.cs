// Stand-in for the game engine's old networking layer (not the engine): the matchmaker, answered from an in-process room list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
	public enum NetworkID : ulong { }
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
	}

	/// <summary>
	/// Requests are answered from a static room list that stands in for the matchmaking service,
	/// one coroutine step later (see Answer); PlayerLoop.Reset empties it. Passwords, paging, the
	/// name filter and advertising are not modelled (the scripts pass "", page 0, "", true).
	/// </summary>
	public class NetworkMatch : MonoBehaviour
	{
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		static readonly List<MatchInfoSnapshot> rooms = new List<MatchInfoSnapshot>();
		static ulong lastId;
		/// <summary>Stand-in only: false makes every request fail (success false, an error text, no data).</summary>
		public static bool ServiceAvailable = true;

		internal static void ResetService()
		{
			rooms.Clear();
			lastId = 0;
			ServiceAvailable = true;
		}

		public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return Answer(callback, () =>
			{
				var room = new MatchInfoSnapshot { networkId = (NetworkID)(++lastId), name = matchName, maxSize = (int)matchSize, currentSize = 1 };
				rooms.Add(room);
				return Info(room);
			});
		}

		public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
			return Answer(callback, () => rooms.Select(r => new MatchInfoSnapshot { networkId = r.networkId, name = r.name, maxSize = r.maxSize, currentSize = r.currentSize }).ToList());
		}

		public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return Answer(callback, () =>
			{
				var room = rooms.FirstOrDefault(r => r.networkId == netId);
				if (room == null || room.currentSize >= room.maxSize) return null;
				room.currentSize++;
				return Info(room);
			}, "Match not found or full");
		}

		/// <summary>The service answers as a web request would: not inside the call, but in the coroutine step of this frame (the next frame when asked between frames).</summary>
		Coroutine Answer<T>(DataResponseDelegate<T> callback, Func<T> reply, string error = null) where T : class
		{
			return StartCoroutine(Reply(() =>
			{
				T data = ServiceAvailable ? reply() : null;
				callback?.Invoke(data != null, data != null ? "" : ServiceAvailable ? error : "Matchmaking service unavailable", data);
			}));
		}
		static IEnumerator Reply(Action reply) { yield return null; reply(); }

		static MatchInfo Info(MatchInfoSnapshot room) { return new MatchInfo { networkId = room.networkId, address = "localhost", port = 7777 }; }

		/// <summary>A joined client left (NetworkManager.StopClient).</summary>
		internal static void Leave(NetworkID netId)
		{
			var room = rooms.FirstOrDefault(r => r.networkId == netId);
			if (room != null && room.currentSize > 1) room.currentSize--;
		}

		/// <summary>The host stopped (NetworkManager.StopServer): its room goes.</summary>
		internal static void Remove(NetworkID netId) { rooms.RemoveAll(r => r.networkId == netId); }
	}
}

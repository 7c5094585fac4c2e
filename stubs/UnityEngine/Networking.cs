// Stand-in for the game engine's old networking layer (not the engine): attributes, NetworkIdentity/Behaviour, writer/reader, server, client, manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { public string hook; }
	[AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ServerAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ClientAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ClientCallbackAttribute : Attribute { }

	public struct NetworkInstanceId
	{
		readonly uint value;
		public NetworkInstanceId(uint value) { this.value = value; }
		public uint Value { get { return value; } }
		public bool IsEmpty() { return value == 0; }
		public static NetworkInstanceId Zero = new NetworkInstanceId(0);
		public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a.value == b.value; }
		public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a.value != b.value; }
		public override bool Equals(object obj) { return obj is NetworkInstanceId o && o.value == value; }
		public override int GetHashCode() { return (int)value; }
		public override string ToString() { return value.ToString(); }
	}

	/// <summary>A little-endian binary format of this stand-in; NetworkReader reads back what this writes.</summary>
	public class NetworkWriter
	{
		readonly MemoryStream stream = new MemoryStream();
		readonly BinaryWriter w;
		public NetworkWriter() { w = new BinaryWriter(stream, Encoding.UTF8); }
		public byte[] ToArray() { w.Flush(); return stream.ToArray(); }

		public void Write(short value) { w.Write(value); }
		public void Write(int value) { w.Write(value); }
		public void Write(float value) { w.Write(value); }
		public void Write(bool value) { w.Write(value); }
		public void Write(string value)
		{
			var bytes = Encoding.UTF8.GetBytes(value ?? "");
			WritePackedUInt32((uint)bytes.Length);
			w.Write(bytes);
		}
		public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
		public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
		public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }
		internal void Write(Type type, object value)
		{
			if (type == typeof(string)) Write((string)value);
			else if (type == typeof(float)) Write((float)value);
			else if (type == typeof(int)) Write((int)value);
			else if (type == typeof(bool)) Write((bool)value);
			else if (type == typeof(Vector3)) Write((Vector3)value);
			else if (type == typeof(Quaternion)) Write((Quaternion)value);
			else throw new NotSupportedException("SyncVar of type " + type);
		}
		/// <summary>7 bits a byte, low bits first; the high bit says another byte follows.</summary>
		public void WritePackedUInt32(uint value)
		{
			while (value >= 0x80) { w.Write((byte)(value | 0x80)); value >>= 7; }
			w.Write((byte)value);
		}
	}

	public class NetworkReader
	{
		readonly BinaryReader r;
		public NetworkReader(byte[] buffer) { r = new BinaryReader(new MemoryStream(buffer ?? new byte[0], false), Encoding.UTF8); }
		public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }

		public short ReadInt16() { return r.ReadInt16(); }
		public int ReadInt32() { return r.ReadInt32(); }
		public float ReadSingle() { return r.ReadSingle(); }
		public bool ReadBoolean() { return r.ReadBoolean(); }
		public string ReadString()
		{
			int count = (int)ReadPackedUInt32();
			var bytes = r.ReadBytes(count);
			if (bytes.Length != count) throw new EndOfStreamException("ReadString out of range");
			return Encoding.UTF8.GetString(bytes);
		}
		public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }
		public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
		public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }
		internal object Read(Type type)
		{
			if (type == typeof(string)) return ReadString();
			if (type == typeof(float)) return ReadSingle();
			if (type == typeof(int)) return ReadInt32();
			if (type == typeof(bool)) return ReadBoolean();
			if (type == typeof(Vector3)) return ReadVector3();
			if (type == typeof(Quaternion)) return ReadQuaternion();
			throw new NotSupportedException("SyncVar of type " + type);
		}
		public uint ReadPackedUInt32()
		{
			uint value = 0;
			for (int shift = 0; shift < 35; shift += 7)
			{
				byte b = r.ReadByte();
				value |= (uint)(b & 0x7F) << shift;
				if ((b & 0x80) == 0) return value;
			}
			throw new InvalidDataException("ReadPackedUInt32: more than 5 bytes");
		}
	}

	public class NetworkConnection
	{
		public int connectionId;
		public GameObject playerObject;
		/// <summary>Connection 0 is the host's own client in this process.</summary>
		public bool isLocal { get { return connectionId == 0; } }
		public NetworkConnection(int connectionId) { this.connectionId = connectionId; }
	}

	public sealed class NetworkIdentity : MonoBehaviour
	{
		[NonSerialized] internal NetworkInstanceId id;
		[NonSerialized] internal bool server, client, localPlayer, authority;
		public NetworkInstanceId netId { get { return id; } }
		public bool isServer { get { return server; } }
		public bool isLocalPlayer { get { return localPlayer; } }
		public bool hasAuthority { get { return authority; } }

		internal void Send(string message)
		{
			foreach (var b in GetComponents<NetworkBehaviour>()) Scene.Call(b, message);
		}
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);
		struct Invoker { public Type type; public CmdDelegate call; }
		/// <summary>Filled once by the scripts' static constructors; never cleared.</summary>
		static readonly Dictionary<int, Invoker> commands = new Dictionary<int, Invoker>();

		[NonSerialized] uint dirtyBits;
		/// <summary>The [SyncVar] values last sent, for scripts with no generated code (null before the spawn).</summary>
		[NonSerialized] object[] sent;
		NetworkIdentity identity { get { return GetComponent<NetworkIdentity>(); } }
		public bool isServer { get { var i = identity; return i != null && i.isServer; } }
		public bool isLocalPlayer { get { var i = identity; return i != null && i.isLocalPlayer; } }
		public bool hasAuthority { get { var i = identity; return i != null && i.hasAuthority; } }
		public NetworkInstanceId netId { get { var i = identity; return i != null ? i.netId : NetworkInstanceId.Zero; } }

		/// <summary>Public here (protected in the engine) so a host can read it back.</summary>
		public uint syncVarDirtyBits { get { return dirtyBits | Assigned(); } }
		public void SetDirtyBit(uint dirtyBit) { dirtyBits |= dirtyBit; }
		/// <summary>Run after an update is sent (by whatever carries it here): nothing counts as changed until the next assignment.</summary>
		public void ClearAllDirtyBits() { dirtyBits = 0; Sent(); }
		internal void Sent() { sent = SyncVars(GetType()).Select(f => f.GetValue(this)).ToArray(); }
		/// <summary>
		/// The build step's setters for a script with no generated code: a [SyncVar] field assigned a
		/// value other than the one last sent is marked changed (bit 1 &lt;&lt; i for the i-th).
		/// </summary>
		uint Assigned()
		{
			if (sent == null || GetType().GetMethod("OnSerialize").DeclaringType != typeof(NetworkBehaviour)) return 0;
			var fields = SyncVars(GetType());
			uint bits = 0;
			for (int i = 0; i < fields.Length; i++)
				if (!Equals(fields[i].GetValue(this), sent[i])) bits |= 1u << i;
			return bits;
		}
		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
		{
			if (EqualityComparer<T>.Default.Equals(value, fieldValue)) return;
			SetDirtyBit(dirtyBit);
			fieldValue = value;
		}

		/// <summary>
		/// What the engine's build step generates for a script with [SyncVar] fields and no
		/// OnSerialize of its own: the fields in declaration order, bit 1 &lt;&lt; i for the i-th; the
		/// initial state writes them all with no mask, a delta the dirty mask, then the dirty fields.
		/// </summary>
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
		{
			var fields = SyncVars(GetType());
			uint bits = syncVarDirtyBits;
			if (!initialState) writer.WritePackedUInt32(bits);
			for (int i = 0; i < fields.Length; i++)
				if (initialState || (bits & 1u << i) != 0) writer.Write(fields[i].FieldType, fields[i].GetValue(this));
			return initialState ? fields.Length > 0 : bits != 0;
		}
		public virtual void OnDeserialize(NetworkReader reader, bool initialState)
		{
			var fields = SyncVars(GetType());
			uint bits = initialState ? ~0u : reader.ReadPackedUInt32();
			for (int i = 0; i < fields.Length; i++)
			{
				if ((bits & 1u << i) == 0) continue;
				object value = reader.Read(fields[i].FieldType);
				// An update hands a hooked field's new value to its hook, which sets it.
				string hook = fields[i].GetCustomAttribute<SyncVarAttribute>().hook;
				if (!initialState && hook != null) GetType().GetMethod(hook, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value });
				else fields[i].SetValue(this, value);
			}
		}
		static FieldInfo[] SyncVars(Type type)
		{
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(f => f.IsDefined(typeof(SyncVarAttribute), false)).ToArray();
		}

		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			if (!commands.ContainsKey(cmdHash)) commands[cmdHash] = new Invoker { type = invokeClass, call = func };
		}

		/// <summary>
		/// Hands the written command to the server copy in this process: reads the header, hash and
		/// netId back, finds the spawned server object with that netId (or this one if it is the
		/// server copy) and calls the delegate registered for the hash with the reader at the arguments.
		/// </summary>
		protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
		{
			if (!isLocalPlayer && !hasAuthority)
			{
				Debug.LogWarning("Trying to send command for object without authority.");
				return;
			}
			if (!NetworkClient.active)
			{
				Debug.LogError("Send command attempted with no client running.");
				return;
			}
			var reader = new NetworkReader(writer);
			reader.ReadInt16();
			short msgType = reader.ReadInt16();
			int hash = (int)reader.ReadPackedUInt32();
			var id = reader.ReadNetworkId();
			if (msgType != 5 || !commands.TryGetValue(hash, out var invoker))
			{
				Debug.LogError("Found no receiver for incoming command [" + cmdName + "]");
				return;
			}
			var self = identity;
			NetworkIdentity target = self != null && self.isServer && self.netId == id ? self : NetworkServer.Find(id);
			if (target == null)
			{
				Debug.LogWarning("Instance not found when handling Command message [netId=" + id + "]");
				return;
			}
			foreach (var b in target.GetComponents<NetworkBehaviour>())
				if (invoker.type.IsInstanceOfType(b)) { invoker.call(b, reader); return; }
			Debug.LogError("Found no behaviour for incoming command [" + cmdName + "] on " + target.name);
		}
	}

	public static class NetworkCRC
	{
		internal static readonly Dictionary<string, int> behaviours = new Dictionary<string, int>();
		public static void RegisterBehaviour(string name, int channel) { behaviours[name] = channel; }
	}

	public static class NetworkServer
	{
		static uint lastId;
		static readonly Dictionary<NetworkInstanceId, NetworkIdentity> spawned = new Dictionary<NetworkInstanceId, NetworkIdentity>();
		public static bool active { get; internal set; }

		internal static NetworkIdentity Find(NetworkInstanceId id)
		{
			return spawned.TryGetValue(id, out var i) && i != null && i.isServer ? i : null;
		}

		/// <summary>Gives the object's NetworkIdentity a new netId and makes it the server copy (also a client copy on a host).</summary>
		public static void Spawn(GameObject obj)
		{
			if (!active) { Debug.LogError("SpawnObject for " + obj + ", NetworkServer is not active. Cannot spawn objects without an active server."); return; }
			var identity = obj != null ? obj.GetComponent<NetworkIdentity>() : null;
			if (identity == null) { Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj); return; }
			if (identity.isServer && !identity.netId.IsEmpty()) return;
			identity.id = new NetworkInstanceId(++lastId);
			identity.server = true;
			identity.authority = true;
			spawned[identity.id] = identity;
			// The spawn carries the initial state; later assignments count as changes from here.
			foreach (var b in obj.GetComponents<NetworkBehaviour>()) b.Sent();
			identity.Send("OnStartServer");
			if (NetworkClient.active)
			{
				identity.client = true;
				identity.Send("OnStartClient");
			}
		}

		/// <summary>Spawns the player if needed and makes it the connection's player; on the host's own connection it becomes the local player.</summary>
		public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
		{
			var identity = player != null ? player.GetComponent<NetworkIdentity>() : null;
			if (identity == null) { Debug.LogError("AddPlayer: playerGameObject has no NetworkIdentity."); return false; }
			if (!active) { Debug.LogError("AddPlayer: NetworkServer is not active."); return false; }
			Spawn(player);
			conn.playerObject = player;
			if (conn.isLocal && NetworkClient.active)
			{
				identity.localPlayer = true;
				identity.authority = true;
				identity.Send("OnStartLocalPlayer");
			}
			return true;
		}

		internal static void Shutdown()
		{
			foreach (var i in spawned.Values) if (i != null) { i.server = false; i.authority = false; }
			spawned.Clear();
			active = false;
		}

		internal static void Reset()
		{
			Shutdown();
			lastId = 0;
		}
	}

	public class NetworkClient
	{
		public static bool active { get; internal set; }

		/// <summary>
		/// Stand-in only: what the engine does on a client when the server spawns an object there.
		/// Clones original as this process's client copy with the given netId (isServer false, isClient
		/// true); isLocalPlayer makes it the client's own player (with authority, OnStartLocalPlayer).
		/// </summary>
		public static GameObject SpawnCopy(GameObject original, NetworkInstanceId netId, bool isLocalPlayer)
		{
			var copy = Object.Instantiate(original);
			var identity = copy.GetComponent<NetworkIdentity>();
			if (identity == null) throw new ArgumentException(original.name + " has no NetworkIdentity");
			identity.id = netId;
			identity.client = true;
			identity.localPlayer = isLocalPlayer;
			identity.authority = isLocalPlayer;
			identity.Send("OnStartClient");
			if (isLocalPlayer) identity.Send("OnStartLocalPlayer");
			return copy;
		}
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public string networkAddress = "localhost";
		public string serverBindAddress = "";
		public GameObject playerPrefab;
		public NetworkMatch matchMaker;
		[NonSerialized] public MatchInfo matchInfo;
		[NonSerialized] public bool isNetworkActive;
		[NonSerialized] public NetworkClient client;
		[NonSerialized] bool hosting;

		void Awake()
		{
			if (singleton != null && singleton != this) Debug.LogWarning("Multiple NetworkManagers detected in the scene.");
			else singleton = this;
		}

		/// <summary>Server and client at once; the player prefab, if set, becomes the host's local player.</summary>
		public NetworkClient StartHost()
		{
			NetworkServer.active = true;
			NetworkClient.active = true;
			isNetworkActive = true;
			hosting = true;
			client = new NetworkClient();
			if (playerPrefab != null)
			{
				var player = Instantiate(playerPrefab);
				NetworkServer.AddPlayerForConnection(new NetworkConnection(0), player, 0);
			}
			return client;
		}

		public NetworkClient StartClient()
		{
			NetworkClient.active = true;
			isNetworkActive = true;
			client = new NetworkClient();
			return client;
		}

		/// <summary>A joined client leaves its room (its place in the room list is freed).</summary>
		public void StopClient()
		{
			if (!hosting && matchInfo != null) { NetworkMatch.Leave(matchInfo.networkId); matchInfo = null; }
			NetworkClient.active = false;
			isNetworkActive = false;
			client = null;
		}

		/// <summary>A hosting server's room is dropped from the room list.</summary>
		public void StopServer()
		{
			if (hosting && matchInfo != null) { NetworkMatch.Remove(matchInfo.networkId); matchInfo = null; }
			NetworkServer.Shutdown();
			isNetworkActive = false;
			hosting = false;
		}

		public void StopHost()
		{
			StopServer();
			StopClient();
		}

		public void StartMatchMaker()
		{
			matchMaker = gameObject.AddComponent<NetworkMatch>();
		}

		public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (!success) { Debug.LogError("Create Failed: " + extendedInfo); return; }
			StartHost();
			this.matchInfo = matchInfo;
		}

		public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (!success) { Debug.LogError("Join Failed: " + extendedInfo); return; }
			StartClient();
			this.matchInfo = matchInfo;
		}
	}

	static class NetworkReset
	{
		[ModuleInitializer]
		internal static void Init()
		{
			PlayerLoop.OnReset += () =>
			{
				NetworkServer.Reset();
				NetworkClient.active = false;
				NetworkManager.singleton = null;
				NetworkMatch.ResetService();
			};
		}
	}
}

/*
 * Keeps a player's position, rotation and "vzglad" animator float in step over UNet. Each frame
 * the local player's instance sends these values to the server through the CmdSendPosition
 * command. The server stores them through the Networksync properties, which mark dirty bits 1, 2
 * and 4. OnSerialize and OnDeserialize then carry the changed fields to the clients. On every
 * non-local copy, LerpPosition eases the transform toward the synced values and applies vzglad to
 * the animator. The static constructor registers the command handler, so incoming commands for
 * this type can be dispatched.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class Sinhronization2 : NetworkBehaviour
{
	/// <summary>
	/// These are written on the server and read by the remote copies in LerpPosition.
	/// </summary>
	[SyncVar] Vector3 syncPosition;
	[SyncVar] Quaternion syncRotation = Quaternion.identity;

	[SyncVar]
	private float syncVzglad;

	public Animator anim;

	public NetworkManager NM;

	/// <summary>
	/// This is the command id, set in the static constructor. It is written into each outgoing
	/// command and used to route the command to InvokeCmdCmdSendPosition.
	/// </summary>
	private static int kCmdCmdSendPosition;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		LerpPosition();
		TransmitPosition();
	}

	void OnDestroy()
    {
    }


	public void Discon()
	{
		// The inspector value is replaced by a lookup of the object named "Server" on every call,
		// before the client stops and scene index 1 loads.
		NM = GameObject.Find("Server").GetComponent<NetworkManager>();

		NM.StopClient();
		Application.LoadLevel(1);
	}

	void LerpPosition()
	{
		if (!isLocalPlayer)
		{
			// The blend factor is 10 times deltaTime: at 60 fps that is about 0.167, so each frame
			// closes roughly a sixth of the remaining gap.
			transform.position = Vector3.Lerp(transform.position, syncPosition, 10 * Time.deltaTime);

			transform.rotation = Quaternion.Slerp(transform.rotation, syncRotation, 10 * Time.deltaTime);
			anim.SetFloat("vzglad", syncVzglad);
		}
	}

	[Client]
	void TransmitPosition()
	{
		// When no client is active, such as on a dedicated server, it logs a warning and sends
		// nothing.
		if (!NetworkClient.active)
		{
			Debug.LogWarning("[Client] function 'System.Void Sinhronization2::TransmitPosition()' called on server");
			return;
		}

		// Only the owning instance sends, so the remote copies never push their interpolated
		// transforms back.
		if (!isLocalPlayer) return;
		CallCmdSendPosition(transform.position, transform.rotation, anim.GetFloat("vzglad"));
	}

	[Command]
	void CmdSendPosition(Vector3 pos, Quaternion rot, float vzglad)
	{
		// The properties are used instead of the fields so that SetSyncVar sets the dirty bit and
		// the change is sent to clients.
		NetworksyncPosition = pos;
		NetworksyncRotation = rot;
		NetworksyncVzglad = vzglad;
	}

	void UNetVersion()
	{
	}

	public Vector3 NetworksyncPosition
	{
		get
		{
			return syncPosition;
		}
		set
		{
			// The bit values 1, 2 and 4 must match the masks tested in OnSerialize and
			// OnDeserialize.
			SetSyncVar(value, ref syncPosition, 1u);
		}
	}

	public Quaternion NetworksyncRotation
	{
		get
		{
			return syncRotation;
		}
		set
		{
			SetSyncVar(value, ref syncRotation, 2u);
		}
	}

	public float NetworksyncVzglad
	{
		get
		{
			return syncVzglad;
		}
		set
		{
			SetSyncVar(value, ref syncVzglad, 4u);
		}
	}

	protected static void InvokeCmdCmdSendPosition(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSendPosition called on client.");
		}
		else
		{
			((Sinhronization2)obj).CmdSendPosition(reader.ReadVector3(), reader.ReadQuaternion(), reader.ReadSingle());
		}
	}

	public void CallCmdSendPosition(Vector3 pos, Quaternion rot, float vzglad)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendPosition called on server.");
			return;
		}
		// A host is both client and server, so it runs the command directly without building a
		// message.
		if (isServer)
		{
			CmdSendPosition(pos, rot, vzglad);
		}
		else
		{
			// The arguments follow the id and netId in the order InvokeCmdCmdSendPosition reads
			// them: Vector3, then Quaternion, then float.
			NetworkWriter networkWriter = new NetworkWriter();
			networkWriter.Write((short)0);
			networkWriter.Write((short)5);
			networkWriter.WritePackedUInt32((uint)kCmdCmdSendPosition);
			networkWriter.Write(GetComponent<NetworkIdentity>().netId);
			networkWriter.Write(pos);
			networkWriter.Write(rot);
			networkWriter.Write(vzglad);
			SendCommandInternal(networkWriter, 0, "CmdSendPosition");
		}
	}

	static Sinhronization2()
	{
		kCmdCmdSendPosition = 1860528416;
		RegisterCommandDelegate(typeof(Sinhronization2), kCmdCmdSendPosition, InvokeCmdCmdSendPosition);
		NetworkCRC.RegisterBehaviour("Sinhronization2", 0);
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		if (forceAll)
		{
			writer.Write(syncPosition);
			writer.Write(syncRotation);
			writer.Write(syncVzglad);
			return true;
		}
		// The dirty mask is written once, before the first changed field. If only the rotation
		// changed, the stream holds the mask 2 and then one quaternion.
		bool wroteDirtyBits = false;
		if ((syncVarDirtyBits & 1u) != 0u)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(syncPosition);
		}
		if ((syncVarDirtyBits & 2u) != 0u)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(syncRotation);
		}
		if ((syncVarDirtyBits & 4u) != 0u)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(syncVzglad);
		}
		// With nothing dirty, the mask is still written so the reader's ReadPackedUInt32 finds it,
		// and false reports that no field was sent.
		if (!wroteDirtyBits)
		{
			writer.WritePackedUInt32(syncVarDirtyBits);
		}
		return wroteDirtyBits;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		if (initialState)
		{
			syncPosition = reader.ReadVector3();
			syncRotation = reader.ReadQuaternion();
			syncVzglad = reader.ReadSingle();
			return;
		}
		// Fields are read in bit order 1, 2, 4, the same order OnSerialize writes them.
		uint dirtyBits = reader.ReadPackedUInt32();
		if ((dirtyBits & 1u) != 0u)
		{
			syncPosition = reader.ReadVector3();
		}
		if ((dirtyBits & 2u) != 0u)
		{
			syncRotation = reader.ReadQuaternion();
		}
		if ((dirtyBits & 4u) != 0u)
		{
			syncVzglad = reader.ReadSingle();
		}
	}
}

/*
 * Replicates a player's position and the rotation of Rot_Obj. Each frame the local player sends
 * its transform to the server through CmdSendPosition, which writes both sync vars through their
 * Network properties. That marks dirty bits, so the server pushes the values to the other clients,
 * where LerpPosition eases the remote copy toward them. On a host the command runs directly
 * instead of being serialized. OnSerialize and OnDeserialize must keep the same field order and
 * bit assignment: bit 1 for position, bit 2 for rotation.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class Sinhronization : NetworkBehaviour
{
    [SyncVar] Vector3 syncPosition;
    [SyncVar] Quaternion syncRotation = Quaternion.identity;
    private Animator anim;
    public Transform Rot_Obj;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        if(!isLocalPlayer)
        {
            // Only remote copies get animator layer 2 at full weight.
            anim.SetLayerWeight(2, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        LerpPosition();
        TransmitPosition();
    }

    void LerpPosition()
    {
        
        if (!isLocalPlayer)
        {
            // A factor of 10 times deltaTime closes a share of the remaining gap each frame. At 60
            // fps that is about 17%, so the copy trails slightly behind the owner.
            transform.position = Vector3.Lerp(transform.position, syncPosition, 10 * Time.deltaTime);
            Rot_Obj.rotation = Quaternion.Slerp(Rot_Obj.rotation, syncRotation, 10 * Time.deltaTime);
        }
    }

    [ClientCallback]
    void TransmitPosition()
    {
        // Skips sending when no client is running, so a server-only process never issues the
        // command.
        if (!NetworkClient.active) return;

        if (isLocalPlayer)
        {
            // The transform is sent every frame with no change check, so command traffic scales
            // with frame rate.
            CallCmdSendPosition(transform.position, Rot_Obj.rotation);            
        }
    }

    [Command]
    void CmdSendPosition(Vector3 pos, Quaternion rot)
    {
        // Using the Network properties instead of the fields sets dirty bits 1 and 2, which is
        // what triggers replication.
        NetworksyncPosition = pos;
        NetworksyncRotation = rot;
    }

    void UNetVersion() { }

    public Vector3 NetworksyncPosition { get { return syncPosition; } set { SetSyncVar(value, ref syncPosition, 1U); } }

    public Quaternion NetworksyncRotation { get { return syncRotation; } set {SetSyncVar(value, ref syncRotation, 2U); } }

    /// <summary>
    /// Reads pos and then rot, the same order in which CallCmdSendPosition writes them.
    /// </summary>
    protected static void InvokeCmdCmdSendPosition(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendPosition called on client.");
            return;
        }
        ((Sinhronization)obj).CmdSendPosition(reader.ReadVector3(), reader.ReadQuaternion());
    }
    public void CallCmdSendPosition(Vector3 pos, Quaternion rot)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendPosition called on server.");
            return;
        }
        if (isServer)
        {
            CmdSendPosition(pos, rot);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendPosition);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        networkWriter.Write(rot);
        SendCommandInternal(networkWriter, 0, "CmdSendPosition");
    }

			static Sinhronization()
	{
		kCmdCmdSendPosition = -1045787948;
		RegisterCommandDelegate(typeof(Sinhronization), kCmdCmdSendPosition, InvokeCmdCmdSendPosition);
		NetworkCRC.RegisterBehaviour("Sinhronization", 0);
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		if (forceAll)
		{
			writer.Write(syncPosition);
			writer.Write(syncRotation);
			return true;
		}
		// A delta writes the mask once, before the first changed field, then each changed value in
		// bit order. For example, a mask of 2 gives the mask followed by only the rotation.
		bool wroteDirtyBits = false;
		if ((syncVarDirtyBits & 1U) != 0U)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(syncPosition);
		}
		if ((syncVarDirtyBits & 2U) != 0U)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(syncRotation);
		}
		// A zero mask is still written when nothing changed, so OnDeserialize can always read one.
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
			return;
		}
		// Fields are read in the same bit order they were written, so a mask of 3 reads position
		// and then rotation.
		uint dirtyBits = reader.ReadPackedUInt32();
		if ((dirtyBits & 1U) != 0U)
		{
			syncPosition = reader.ReadVector3();
		}
		if ((dirtyBits & 2U) != 0U)
		{
			syncRotation = reader.ReadQuaternion();
		}
	}

	private static int kCmdCmdSendPosition = -1045787948;
}

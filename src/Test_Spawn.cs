/*
 * Lets a client ask the server to spawn a copy of OBJ at this object's position. SHT passes
 * transform.position to CallCmdShoot. On a host, CallCmdShoot runs CmdShoot directly; otherwise it
 * writes a command message holding the position. On the server, InvokeCmdCmdShoot reads the
 * Vector3 back and calls CmdShoot, which instantiates OBJ and calls NetworkServer.Spawn on it. The
 * behaviour has no synced fields, so serialization writes nothing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Test_Spawn : NetworkBehaviour
{

    public GameObject OBJ;

    /// <summary>
    /// This is the id the static constructor registers InvokeCmdCmdShoot under. It is written into
    /// each outgoing CmdShoot message.
    /// </summary>
    private static int kCmdCmdShoot;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Runs on the server and spawns the object over the network, so every client sees it.
    /// </summary>
    [Command]
    public void CmdShoot(Vector3 POS)
    {

        GameObject sw = Instantiate(OBJ, POS, Quaternion.identity);
        NetworkServer.Spawn(sw);



    }

    public void SHT()
    {
        CallCmdShoot(transform.position);
    }

	// Update is called once per frame
	void Update () {

       
    }

    void UNetVersion()
    {
    }

    protected static void InvokeCmdCmdShoot(NetworkBehaviour obj, NetworkReader reader)
    {
        // A command that reaches an instance with no active server is logged and dropped.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdShoot called on client.");
        }
        else
        {
            ((Test_Spawn)obj).CmdShoot(reader.ReadVector3());
        }
    }

    public void CallCmdShoot(Vector3 POS)
    {
        // With no active client, for example on a dedicated server, it logs an error and sends
        // nothing.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdShoot called on server.");
            return;
        }
        // A host is both client and server, so it spawns immediately without a message.
        if (isServer)
        {
            CmdShoot(POS);
        }
        else
        {
            // After the id and netId, the message carries only the position, the single value
            // InvokeCmdCmdShoot reads.
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)kCmdCmdShoot);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(POS);
            SendCommandInternal(networkWriter, 0, "CmdShoot");
        }
    }

    static Test_Spawn()
    {
        kCmdCmdShoot = -2020047887;
        RegisterCommandDelegate(typeof(Test_Spawn), kCmdCmdShoot, InvokeCmdCmdShoot);
        NetworkCRC.RegisterBehaviour("Test_Spawn", 0);
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // Returning false with nothing written tells UNet that this behaviour has no state to
        // send.
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}

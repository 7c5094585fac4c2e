/*
 * Networked shooting. Shoot on a client becomes the CmdShoot command, which runs on the server,
 * instantiates Bullet at ShootPointRotate and spawns it to every connected client through
 * NetworkServer.Spawn. CallCmdShoot either runs the command in place or serializes it and sends
 * it. InvokeCmdCmdShoot is the server-side entry point, registered by the static constructor under
 * kCmdCmdShoot.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MultiplayerShoot : NetworkBehaviour
{
    public GameObject Bullet;
    public Transform ShootPointRotate;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
    public void Shoot(Vector3 Pos)
    {
        CallCmdShoot(Pos);

    }
    [Command]
    private void CmdShoot(Vector3 HitPos)
    {
       
        GameObject Arrow = Instantiate(Bullet, ShootPointRotate.position, ShootPointRotate.rotation);
        NetworkServer.Spawn(Arrow);

    }











    void UNetVersion()
    {
    }

     protected static void InvokeCmdCmdShoot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdShoot called on client.");
            return;
        }
        ((MultiplayerShoot)obj).CmdShoot(reader.ReadVector3());
    }

    public void CallCmdShoot(Vector3 HitPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdShoot called on server.");
            return;
        }
        // A host is both client and server, so the command runs directly without going over the
        // wire.
        if (isServer)
        {
            CmdShoot(HitPos);
            return;
        }
        // The payload after the header, hash and netId must match what InvokeCmdCmdShoot reads
        // back, which is a single Vector3.
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdShoot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(HitPos);
        SendCommandInternal(networkWriter, 0, "CmdShoot");
    }

		static MultiplayerShoot()
	{
		kCmdCmdShoot = -1515917350;
		// Registering the handler under this hash lets the server route incoming CmdShoot messages
		// to InvokeCmdCmdShoot.
		RegisterCommandDelegate(typeof(MultiplayerShoot), kCmdCmdShoot, InvokeCmdCmdShoot);
		NetworkCRC.RegisterBehaviour("MultiplayerShoot", 0);
	}

	/// <summary>
	/// This behaviour has no synced fields, so it writes nothing and reports no change.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		return false;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
	}

	private static int kCmdCmdShoot = -1515917350;
}

using UnityEngine;
using UnityEngine.Networking;
public class Multiplayer_Addon : NetworkBehaviour {

	public POOLS PoolClones;
	public Multiplayer_Addon m_p; 
	// Use this for initialization
	void Start () {
		PoolClones = GameObject.FindWithTag ("poolc").GetComponent<POOLS>();
		m_p = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// Client entry point; CmdShoot is sent over UNet and runs on the server.
	/// </summary>
	public void shoot(Vector3 pos, Quaternion rot)
	{
		CmdShoot (pos, rot);
	}
	public void GetShoot(Vector3 pos, Quaternion rot)
	{

	}
	/// <summary>
	/// A [Command] runs only on the server and must be called from the object with local authority.
	/// </summary>
	[Command] 
	public void CmdShoot(Vector3 pos, Quaternion rot)
	{
		//  НА СЕРВЕРЕ ВЫПОЛНЯЕТСЯ ЭТОТ КОД
		m_p.GetShoot (pos, rot);
	}

	[SyncVar]public Vector3 	ShootPointPos;
	[SyncVar]public Quaternion 	ShootPointRot;
}

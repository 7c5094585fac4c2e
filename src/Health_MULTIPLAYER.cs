/*
 * Tracks a networked player's health, death and respawn, and shares the player's nickname across
 * the network. Start removes components according to ownership and has the owning client send its
 * stored nickname through CallCmdTextName. On the server that name goes into the synced TextName,
 * and OnTextName shows it on remote copies. On the local player, Update runs a death sequence once
 * health reaches zero and shows the respawn menu after five seconds, while SPAWN_PLAYER resets
 * that state, including timer, which Update reads as the first-dead-frame marker. Inside this
 * class health changes only in URN, which also refreshes the bar and text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class Health_MULTIPLAYER : NetworkBehaviour {
	public Vector3 GunPos;
	public Quaternion GunRot = Quaternion.identity;
	public Vector3 spawn;

	public Image[] IMG;
	/// <summary>
	/// Synced name set from the owning client through CallCmdTextName; OnTextName runs when a new
	/// value arrives.
	/// </summary>
	[SyncVar(hook = "OnTextName")] public string TextName;
	public Text NICKNAME_VIZ;
	/// <summary>
	/// Starts at 200; the bar divides it by ONE_Percent * 100, so 200 fills the bar exactly only
	/// when ONE_Percent is 2.
	/// </summary>
	[SyncVar] public float health = 200;
	public GameObject[] componentsToDisable;
	public GameObject[] componentsToDisable_IsLockal;
	public Component[] componentsToDisable2;
	public Animator anim;
	public Transform Input2;
	/// <summary>
	/// Seconds spent dead; exactly 0 marks a living player or the first dead frame, and passing 5
	/// brings up the respawn menu.
	/// </summary>
	public float timer = 0;
	public Online_Pers Script;
	public example Script4;
	public POOLS script2;
	public ParticleSystem PS2;
	public Transform ShootPoint;

	public AudioClip[] CLP;
	public AudioSource Shoot_Sound;

	public moveUKAZ Script3;

	public bool OnDown;

	public GameObject MENUSET;
	public GameObject PlayerCam;

	public Animator SootGunAnim;

	public Rigidbody GUN;

	public Animator DeathCamAnim;
	public Image HealthSee;
	public float ONE_Percent;
	public float delH;
	public CharacterController CHAR;
	public Rigidbody body;
	public Text Text_Health;
	public Playersetup PlayerSettings;

	void Start()
	{
        	// Needs an object tagged "poolc" with a POOLS component in the scene, otherwise this
        	// line throws.
        	script2 = GameObject.FindWithTag("poolc").GetComponent<POOLS>();
		// Names each copy after its network id, e.g. "Player 3", so copies can be told apart.
		transform.name = "Player " + GetComponent<NetworkIdentity>().netId.ToString();
		// Non-owners drop both of their lists and the owner drops its own list below, so each copy
		// keeps only the components its side uses.
		if (isLocalPlayer == false)
			{
				for (int i = 0; i < componentsToDisable.Length; i++){
				Destroy(componentsToDisable[i]);
				}
				for (int i = 0; i < componentsToDisable2.Length; i++){
					Destroy(componentsToDisable2[i]);
				}
			}
		if(isLocalPlayer == true)
			{
				for (int i = 0; i < componentsToDisable_IsLockal.Length; i++){
					Destroy(componentsToDisable_IsLockal[i]);
				}
			}
		if (isLocalPlayer == true) {
			// The nickname is read from preferences only on the owning client, which sends it to the
			// server; the synced name then reaches every copy.
			CallCmdTextName (PlayerPrefs.GetString ("nickname"));
		}
		if (isLocalPlayer == false)
		{
			// Shows any name already synced when this copy starts; later changes arrive through
			// OnTextName.
			NICKNAME_VIZ.text = TextName;
		}
	}

	void Update () {
		//ПРОВЕРКА ЛОКАЛЬНЫЙ ИГРОК ИЛИ НЕТ
		if (!PlayerSettings || PlayerSettings.IsLocal)
		{
			//ОПРЕДЕЛЕНИЕ СМЕРТИ
			if (health <= 0)
			{
				//Проверяем был ли таймер выставлен на ноль
				if (timer == 0) {
					// Runs once per death because timer becomes positive right after. URN(0)
					// leaves health unchanged but refreshes the bar and text and plays one of
					// CLP[6], CLP[7] or CLP[8], since the int form of Random.Range excludes its
					// upper bound.
					URN (0);
					anim.SetLayerWeight (1, 0);
					if (CHAR.isGrounded) {
						// The controller is switched off only when death happens on the ground.
						CHAR.enabled = false;
					}
					// Lets the gun fall under physics; the respawn branch below makes it kinematic
					// again and puts it back at GunPos and GunRot.
					GUN.isKinematic = false;
				}
				//Добавление таймера смерти и анимация смерти с отключение HP полосы
				timer += Time.deltaTime;
					// Unlike the block above, these steps repeat on every dead frame.
					for (int i = 0; i < IMG.Length; i++) {
						IMG [i].enabled = false;
					}

					Input2.localRotation = Quaternion.Euler (50, 0, 0);
					transform.tag = "dead";
					Script.Dead ();
					OnDown = false;
					anim.SetBool ("shoot", false);
					DeathCamAnim.SetBool ("death", true);
				
			}
			else
				{
					DeathCamAnim.SetBool ("death", false);
				}
				//Восстановление после смерти
				if (timer > 5) {

					
						// This block sits outside the health check, so it runs every frame once
						// timer passes 5 until SPAWN_PLAYER puts timer back to 0.
						GUN.isKinematic = true;
						GUN.transform.localPosition = GunPos;
						GUN.transform.localRotation = GunRot;
						MENUSET.SetActive (true);
						PlayerCam.SetActive (false);
					
				}
		}
	}

	//Смерть после получения урона
	public void RGD(int i){
		
		// Only 1 has an effect: the animator stops and the body gets a forward force of 1000.
		if (i == 1)
		{
			anim.applyRootMotion = true;
			anim.enabled = false;
			body.AddForce (transform.forward * 1000);
		}
	}

	public void URN(int urn)
	{
		// urn is subtracted as given, and nothing bounds health, so it can go below zero.
		health = health - urn;
		Shoot_Sound.PlayOneShot (CLP [Random.Range (6, 9)]);
		// Example: ONE_Percent 2 and health 150 give 150 / 200 = 0.75; Image keeps fillAmount
		// within 0..1.
		HealthSee.fillAmount = health/(ONE_Percent * 100);
		Text_Health.text = "" + health;
	}

	public void SOUND(int ID)
	{
		Shoot_Sound.PlayOneShot (CLP [ID]);
		if (ID == 5) {
			SootGunAnim.Play ("SG");
		}
	}


	//Спавн с переменной таймера в ноль
	public void SPAWN_PLAYER(){
			
		anim.applyRootMotion = false;
		transform.position = spawn;
		for (int i = 0; i < IMG.Length; i++) {
				IMG [i].enabled = true;
			}
		transform.tag = "clones";
		anim.enabled = true;
		CHAR.enabled = true;
		// Setting timer to exactly 0 re-arms the first-dead-frame branch in Update and stops the
		// respawn-menu branch.
		timer = 0f; 
		Script3.fly = false;
		Script3.Down = false;
		OnDown = false;
		MENUSET.SetActive (false);
		PlayerCam.SetActive (true);
		// Weapon type sets the bar scale: 0→2, 1→3, 2→1, 3→1.5, 4→6, so a full bar stands for 200,
		// 300, 100, 150 or 600 health; any other value keeps the previous scale.
		if (Script.tipGun == 0) {
			ONE_Percent = 2;
		}
		if (Script.tipGun == 1) {
			ONE_Percent = 3;
		}
		if (Script.tipGun == 2) {
			ONE_Percent = 1;
		}
		if (Script.tipGun == 3) {
			ONE_Percent = 1.5f;
		}
		if (Script.tipGun == 4) {
			ONE_Percent = 6;
		}
		// The bar is set full directly rather than computed from health.
		HealthSee.fillAmount = 1;
	}

	public void JumpDown(){
		Shoot_Sound.PlayOneShot (CLP [0]);
	}


	/// <summary>
	/// 1 crouches and hides the IMG bars, 2 stands and shows them, both only while health is above
	/// 0; any value still reaches URN(0).
	/// </summary>
	public void DOWN_UP(int I) {
			
		//ПРИСЕСТЬ
		if ((health > 0) & (I == 1)) {
			Script3.Down = true;
			Script.Down = true;

			for (int i = 0; i < IMG.Length; i++) {
				IMG [i].enabled = false;
			}
		}
		//ВСТАТЬ
		if ((health > 0) & (I == 2)) {
			Script3.Down = false;
			Script.Down = false;
			for (int i = 0; i < IMG.Length; i++) {
				IMG [i].enabled = true;
			}
		}

		// Keeps health but refreshes the bar and text and plays a random clip from CLP[6..8].
		URN (0);
	}


	//Повреждения от меча
	public void LigtSiber(int damage)
	{
					Script4.LazerKick(damage);
	}

	//Звуки от меча
	public void LigtSiberSound(int id){
		Shoot_Sound.PlayOneShot(CLP[id]);
	}

	public void SetGun() {
		Script.SetGun ();
	}

	public void AddLastTime(int damage)
	{
	}

	// A changed name reaches every copy; remote copies show it in the world label.
	void OnTextName(string name)
	{
		// Stores the value in the synced field; on the server this path is reached from
		// CmdTextName.
		TextName = name;
		if (isLocalPlayer == false)
		{
			NICKNAME_VIZ.text = TextName;
		}
	}

	[Command]
	public void CmdTextName(string name)
	{
		// Routing through OnTextName stores the name and also updates the server's own label when
		// this copy is not the server's local player.
		OnTextName(name);
	}

	/// <summary>
	/// Server-side entry registered in the static constructor. It reads back the name string that
	/// CallCmdTextName wrote last, and it refuses to run when no server is active.
	/// </summary>
	protected static void InvokeCmdCmdTextName(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdTextName called on client.");
			return;
		}
		((Health_MULTIPLAYER)obj).CmdTextName(reader.ReadString());
	}

	/// <summary>
	/// Works only with an active client. A client that is not also the server serializes the call
	/// and sends it.
	/// </summary>
	public void CallCmdTextName(string name)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTextName called on server.");
			return;
		}
		// A host runs the command in place with no message.
		if (isServer)
		{
			CmdTextName(name);
			return;
		}
		// The command hash written below must equal the one registered in the static constructor,
		// and the netId selects the target object on the server.
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdTextName);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(name);
		SendCommandInternal(networkWriter, 0, "CmdTextName");
	}

	static Health_MULTIPLAYER()
	{
		// Maps the command hash to InvokeCmdCmdTextName so incoming CmdTextName messages find
		// their handler.
		RegisterCommandDelegate(typeof(Health_MULTIPLAYER), kCmdCmdTextName, InvokeCmdCmdTextName);
		NetworkCRC.RegisterBehaviour("Health_MULTIPLAYER", 0);
	}

	/// <summary>
	/// Used by both the sender and the registration, so the two always agree on the value.
	/// </summary>
	private static int kCmdCmdTextName = -1377793902;
}

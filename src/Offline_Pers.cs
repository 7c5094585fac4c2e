/*
 * Handles the offline player's aiming and firing from a touch area. A press starts firing, and a
 * drag turns the camera the same way NewCameraController does. A release stops firing, may start a
 * reload and passes the look totals back to that controller. Start gathers every
 * WeaponConfiguration, keeps the first as UsetGun and hides the rest, and ResetGun cycles through
 * the first three. Update fires on a timer for guns not fired by animation, and EventShoot handles
 * the others.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Offline_Pers : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IDragHandler{

	public bool Multiplayer;
	public Animator anim;
	public Camera MainCam;
	public Transform Pricel;
	public GameObject Bullet2;


	public float MaxDistance;
	public float MaxMaxDistance;

	public float MaxDistance2;
	public float MaxMaxDistance2;

	private Vector2 StartTarget;

	public float X_Distance;
	public float Y_Distance;
	public Transform Kamera1;
	public Transform Kamera2;
	public Camera Kamera;
	public NewCameraController script;
	public bool shootActive;

	public GameObject NextBot,NextBot2,NextBot3;
	public Health HP;


	public Transform Clones_Spawn,Droids_Spawn;
	public AudioSource Shoot_Sound;
	public GameObject JatButton;
	public GameObject Effect;
	public bool Down;
	public AudioClip[] Sounds;
	public Animator anim_Hit;
	public WeaponConfiguration[] GunS;
	public WeaponConfiguration UsetGun;
	public Text ВизуализацияЗарядов;
	private AnimationForGuns Events;
	public float ShootTimer;
	private moveUKAZ JoyStick;
	private SettingsInGame Settings;
	private float lerp;
	// Use this for initialization
	void Start () {
		Settings = FindObjectOfType<SettingsInGame> ();
		Events = FindObjectOfType<AnimationForGuns> ();
		// Gun order comes from FindObjectsOfType; Dead and ResetGun index 0 to 2, so at least
		// three guns are needed.
		GunS = FindObjectsOfType<WeaponConfiguration> ();
		JoyStick = FindObjectOfType<moveUKAZ> ();
		for (int i = 0; i < GunS.Length; i++) {
			// Every gun gets the crosshair and ammo text, but only the first stays active and goes
			// to AnimationForGuns.
			GunS [i].Pricel2 = Pricel;
			GunS [i].ВизЗаряды = ВизуализацияЗарядов;
			if (i == 0) {
				UsetGun = GunS [i];
				AnimationForGuns et = FindObjectOfType<AnimationForGuns> ();
				et.UsetGun = GunS [i];
			}
			if (i > 0) {
				GunS [i].gameObject.SetActive(false);
			}
		}
		// Movement speed is 3 minus the gun's Вес, e.g. Вес 0.5 gives 2.5.
		JoyStick.Speed = 3f - UsetGun.Вес;
		UsetGun.SetGunInGame();
		anim.SetFloat ("hends", UsetGun.Номер_анимации_стрельбы);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		StartTarget = eventData.position;
		MaxDistance = MaxMaxDistance;
		MaxDistance2 = MaxMaxDistance2;
		shootActive = true;
		anim.SetBool ("shoot", true);
		// Starting negative delays the first shot by Предстартовый_Запуск plus Скорострельность;
		// e.g. 0.2 and 0.1 give 0.3 seconds.
		ShootTimer = -UsetGun.Предстартовый_Запуск;
		if (UsetGun.StartSound != null)
			Shoot_Sound.PlayOneShot (UsetGun.StartSound);
		// While firing, speed is divided by 1.5, so 2.5 becomes about 1.67.
		JoyStick.Speed = (3f - UsetGun.Вес)/1.5f;
		// Unless "oneface" is set, firing raises layer 2 for "clones" or layer 5 otherwise, and
		// OnPointerUp lowers the same layer.
		if (!anim.GetBool ("oneface")) {
			if (HP.TEG == "clones") {
				anim.SetLayerWeight (2, 1f);
			} else {
				anim.SetLayerWeight (5, 1f);
			}
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		X_Distance = 0f;
		Y_Distance = 0f;
		// The live values become the new totals, with the pitch base capped at 250. They are
		// copied to NewCameraController so a drag on either area continues from the same angles.
		MaxMaxDistance = MaxDistance+X_Distance;
		if (MaxDistance2 < 250f) {
			MaxMaxDistance2 = MaxDistance2 + Y_Distance;
		} else {
			MaxMaxDistance2 = 250f;
		}
		script.MaxDistance = MaxDistance;
		script.MaxDistance2 = MaxDistance2;
		script.MaxMaxDistance = MaxMaxDistance;
		script.MaxMaxDistance2 = MaxMaxDistance2;
		anim.SetBool ("shoot", false);
		shootActive = false;
		// A reload starts only with an empty magazine, no reload running and reserve ammo left.
		if (UsetGun.Количество_Зарядов_в_обойме == 0 && !anim.GetBool ("перезарядка") && UsetGun.Всего_Зарядов>0) {
			anim.SetBool ("перезарядка", true);
			anim.Play ("перезарядка");
			Shoot_Sound.PlayOneShot (Sounds [0]);
		}
		if (UsetGun.EndSound != null)
			Shoot_Sound.PlayOneShot (UsetGun.EndSound);
		JoyStick.Speed = 3f - UsetGun.Вес;
		if (!anim.GetBool ("oneface")) {

			if (HP.TEG == "clones") {
				anim.SetLayerWeight (2, 0f);
			} else {
				anim.SetLayerWeight (5, 0f);
			}
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (HP.health > 0) {
			X_Distance = StartTarget.x - eventData.position.x;
			X_Distance = X_Distance * (-1f);
			Y_Distance = StartTarget.y - eventData.position.y;
			MaxDistance = MaxMaxDistance + X_Distance;
			MaxDistance2 = MaxMaxDistance2 + Y_Distance;
			anim.SetFloat ("vzglad", MaxDistance2 * (-1f));
			Kamera1.rotation = Quaternion.Euler (0, MaxDistance / 5f, 0);
			if (MaxDistance2 < 250 && MaxDistance2 > -250) {
				Kamera2.localRotation = Quaternion.Euler (MaxDistance2 / 5f, Kamera2.localRotation.y, Kamera2.localRotation.z);
			}
			if(MaxDistance2 <= -250f){
				MaxDistance2=-250.0f;
			}
		}
	}



	public void Dead()
	{
		// Reserve ammo for each of the first three guns becomes five magazines, e.g. 30 per
		// magazine gives 150.
		GunS [0].Всего_Зарядов = GunS [0].Максимальное_Количество_Зарядов_в_обойме * 5;
		GunS [1].Всего_Зарядов = GunS [1].Максимальное_Количество_Зарядов_в_обойме * 5;
		GunS [2].Всего_Зарядов = GunS [2].Максимальное_Количество_Зарядов_в_обойме * 5;
		ВизуализацияЗарядов.text = UsetGun.Количество_Зарядов_в_обойме+" / "+UsetGun.Всего_Зарядов+" : "+UsetGun.transform.name;
		shootActive = false;
	}

	void Update () {
		// Timed fire needs the button held, a gun not fired by animation, rounds loaded and no
		// reload; otherwise "shoot" is dropped unless reloading.
		if (shootActive == true && UsetGun.Стрельба_по_Анимации == false && UsetGun.Количество_Зарядов_в_обойме > 0 && !anim.GetBool ("перезарядка")) {
			ShootTimer += Time.deltaTime;
			// After the first shot, ShootTimer restarts at 0, so shots come Скорострельность
			// seconds apart.
			if (ShootTimer > UsetGun.Скорострельность) {
				Shoot_Sound.PlayOneShot (UsetGun.ЗвукВыстрела);
				UsetGun.Shoot ();
				ShootTimer = 0;
			}
		} else if (!anim.GetBool ("перезарядка")) {
			anim.SetBool ("shoot", false);
		}
	}

	/// <summary>
	/// N 1 and 3 spawn near Droids_Spawn and 2 spawns at Clones_Spawn, while any other value spawns
	/// nothing.
	/// </summary>
	public void ND(int N){
		if (N == 1) {
			// Droids appear within ±5 of the spawn on x and z, at its height.
			Instantiate (NextBot, Droids_Spawn.position + new Vector3 (Random.Range (-5, 5), 0, Random.Range (-5, 5)), Quaternion.identity);
		}
		if (N == 2) {
			Instantiate (NextBot2, Clones_Spawn.position, Quaternion.identity);
		}
		if (N == 3) {
			// Random.Range with int arguments excludes its upper bound, so offsets are whole
			// numbers from -5 to 4.
			Instantiate (NextBot3, Droids_Spawn.position + new Vector3 (Random.Range (-5, 5), 0, Random.Range (-5, 5)), Quaternion.identity);
		}
	}

	/// <summary>
	/// Cycles 0, 1, 2, 0 with only the new gun active, and a gun outside the first three stays
	/// selected.
	/// </summary>
	public void ResetGun()
	{
		if (UsetGun == GunS [0]) {
			GunS [0].gameObject.SetActive (false);
			GunS [1].gameObject.SetActive (true);
			UsetGun = GunS [1];


		} else if (UsetGun == GunS [1]) {
			GunS [1].gameObject.SetActive (false);
			GunS [2].gameObject.SetActive (true);
			UsetGun = GunS [2];
		} else if (UsetGun == GunS [2]) {
			GunS [2].gameObject.SetActive (false);
			GunS [0].gameObject.SetActive (true);
			UsetGun = GunS [0];
		
		}
		// The new gun's text, sound and animation are refreshed, and any reload is cancelled.
		// Firing resumes if the button is still held, and speed uses the new Вес.
		Events.UsetGun = UsetGun;
		ВизуализацияЗарядов.text = UsetGun.Количество_Зарядов_в_обойме+" / "+UsetGun.Всего_Зарядов+" : "+UsetGun.transform.name;
		Shoot_Sound.PlayOneShot (Sounds [1]);
		anim.SetFloat ("hends", UsetGun.Номер_анимации_стрельбы);
		anim.SetBool("перезарядка",false);
		if (shootActive)
			anim.SetBool ("shoot", true);
		JoyStick.Speed = 3f - UsetGun.Вес;
	}
	public void HitOfTarhet(int i){


		// 0 and 1 choose the hit sound and, when the setting is 1, the matching hit animation;
		// other values do nothing.
		if (i == 0) {
			Shoot_Sound.PlayOneShot (Sounds [2]);
			if (Settings.sv.эффект_от_попадания == 1) {
				anim_Hit.Play("hit");
			}
		} else if (i == 1) {
			Shoot_Sound.PlayOneShot (Sounds [3]);
			if (Settings.sv.эффект_от_попадания == 1) {
				anim_Hit.Play("hit2");
			}
		}
	}




	public void PLAY(int SCENE){

		// Loads the scene by its build index.
		Application.LoadLevel (SCENE);
	}

	/// <summary>
	/// This is the only firing path for animation-fired guns, since Update skips them.
	/// </summary>
	public void EventShoot()
	{
		if(UsetGun.Стрельба_по_Анимации)
			UsetGun.Shoot ();
	}

}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offline player's health, the twin of Health_MULTIPLAYER without the network: damage
/// redraws the bar, death hides the HUD and refills spare ammo, and five seconds later the player
/// comes back at the spawn point. It also holds the roll and knock-down states.
/// </summary>
public class Health : MonoBehaviour {

	public float health = 200;
	public string TEG = "clones";
	public Image[] IMG;
	public Image HealthSee;
	public Text Text_Health;
	public float ONE_Percent = 2;
	public Animator anim;
	public Offline_Pers Script;
	public float timer = 0;
	public bool OnDown;
	public bool roll;
	public float RollTime = 0.8f;
	public Vector3 PosKiller;
	public Vector3 spawn;

	void Start () {
		spawn = transform.position;
	}

	void Update () {
		if (health <= 0) {
			// The death steps run once, on the first dead frame, while timer is still zero.
			if (timer == 0) {
				OffIMGs ();
				Script.Dead ();
				OnDown = false;
				anim.SetBool ("death", true);
			}
			timer += Time.deltaTime;
			if (timer > 5) {
				SPAWN_PLAYER ();
			}
		}
	}

	/// <summary>
	/// Subtracts damage and redraws the bar; ONE_Percent * 100 is full health.
	/// </summary>
	public void URN(int urn)
	{
		health = health - urn;
		HealthSee.fillAmount = health / (ONE_Percent * 100);
		Text_Health.text = "" + health;
	}

	public void OffIMGs()
	{
		for (int i = 0; i < IMG.Length; i++) {
			IMG [i].enabled = false;
		}
	}

	public void SPAWN_PLAYER()
	{
		transform.position = spawn;
		health = ONE_Percent * 100;
		timer = 0f;
		OnDown = false;
		roll = false;
		for (int i = 0; i < IMG.Length; i++) {
			IMG [i].enabled = true;
		}
		anim.SetBool ("death", false);
		HealthSee.fillAmount = 1;
		Text_Health.text = "" + health;
	}

	/// <summary>
	/// 1 lowers the hands (the gun layer 1 off) for a roll, 0 raises them again.
	/// </summary>
	public void hends(int i)
	{
		anim.SetLayerWeight (1, i == 1 ? 0f : 1f);
	}

	/// <summary>
	/// Ends the roll that moveUKAZ.Roll started once RollTime has passed.
	/// </summary>
	public void EndRoll()
	{
		StartCoroutine (RollEnd ());
	}

	IEnumerator RollEnd()
	{
		yield return new WaitForSeconds (RollTime);
		roll = false;
		hends (0);
	}

	/// <summary>
	/// Animation events of the knock-down clip, as on the bots: 1 goes down, 2 gets up.
	/// </summary>
	public void DOWN_UP(int I)
	{
		if (health > 0 & I == 1) {
			OnDown = true;
		}
		if (health > 0 & I == 2) {
			OnDown = false;
		}
	}
}

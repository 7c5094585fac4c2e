/*
 * Drives an enemy that first slides down a rope to the ground, then chases the object tagged
 * "Player" and shoots at it. On death it becomes a ragdoll that settles into one box collider and
 * is then removed. FixedUpdate runs the descent, the death physics and the step-counted firing.
 * Update decides whether the player is in firing range and tracks the distance that FixedUpdate
 * passes to the animator. Health, dead, CS and timerdelete carry the state between these stages.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public partial class OFFLINE_II : MonoBehaviour {
	/// <summary>
	/// StartPos is the spawn point and serves as the top end of the rope line.
	/// </summary>
	Vector3 TRG1, StartPos, speed;
	public CharacterJoint[] CharacterJoint;
	public Rigidbody[] RIGITBODIES;
	public Collider[] CapsCollider;
	public BoxCollider BoxColliderCollider;
	private NavMeshAgent agent;
	public Transform TRG2;
	public int Health;
	private Rigidbody rg;
	public float CS;
	public float CentralSpeed;
	public bool dead;
	public AudioSource AUD;
	/// <summary>
	/// Counts fixed steps spent dead and motionless.
	/// </summary>
	public int timerdelete;
	public bool Shoot;
	public Transform Pregrada;
	private float DistanceOfPrigrada;
	private float DistanceOfPlayer;
	private Animator anim;
	public int timer;
	public float ShootTimer;
	public Transform Bullet;
	public Transform ShootPoint;
	public AudioSource AudioShoot;
	public int PrigradaTimer;
	public LineRenderer TROS;



	public float Dist;
	public bool TestTros;
	// Use this for initialization
	void Start () {
		
		DistanceOfPrigrada = 1f;
		agent = GetComponent<NavMeshAgent> ();
		TRG1=transform.position;
		rg = GetComponent<Rigidbody> ();
		TRG2 = GameObject.FindGameObjectWithTag ("Player").transform;
		anim = GetComponent<Animator> ();
		StartPos = transform.position;

	}





	void FixedUpdate () {
		if (!TestTros) {
			RaycastHit hit;
			// Casts down along the local up axis to get the height above ground, and Dist keeps
			// its last value if nothing is hit within 1000 units.
			Ray ray1 = new Ray (transform.position, transform.up * (-1));
			if (Physics.Raycast (ray1, out hit, 1000f)) {
				Dist = Vector3.Distance (hit.point, transform.position);
			}
			// While 2 or more units up, the agent is off, the rope runs from spawn to ShootPoint,
			// and the body drops 0.1 per step; spawned 10 up, it lands after about 80 steps.
			if (Dist >= 2f) {
				agent.enabled = false;
				TROS.SetPosition (0, StartPos);
				TROS.SetPosition (1, ShootPoint.position);
				transform.Translate (0f, -0.1f, 0f);
				anim.Play ("tros");
			} else {
				// TestTros stops the rope block from running again after landing.
				agent.enabled = true;
				Destroy (TROS);
				TestTros = true;
			}

		}
		
		// The check runs before the counter, so removal comes one step after timerdelete reaches
		// 301.
		if (timerdelete > 300) {
			Destroy (gameObject);
		}
		// CS is the main body's horizontal speed from the previous step, and exactly zero means it
		// is at rest.
		if (dead == true && CS == 0) {
			timerdelete++;
		}
		if (dead) {
			speed = rg.velocity;
			CS = Mathf.Abs (speed.x) + Mathf.Abs (speed.z);
		}

		// Runs every step while dead, but the push away from the player applies only for the first
		// 20.
		if (Health < 1) {
			for (int i = 0; i < RIGITBODIES.Length; i++) {
				RIGITBODIES [i].isKinematic = false;
			}
			Destroy (anim);
			dead = true;
			Destroy (agent);
			timer++;
			if (timer <= 20) {rg.AddExplosionForce (300, TRG2.position, 500);}
			AUD.enabled = true;
		}

	
		// Once at rest, joints, limb bodies and limb colliders are removed and the box collider
		// takes over.
		if (Health < 1 && CS == 0 && dead == true) {
			for (int i = 0; i < CharacterJoint.Length; i++) {
				Destroy (CharacterJoint [i]);
			}
			for (int i = 0; i < RIGITBODIES.Length; i++) {
				Destroy (RIGITBODIES [i]);
			}
			for (int i = 0; i < CapsCollider.Length; i++) {
				Destroy (CapsCollider [i]);
			}
			BoxColliderCollider.enabled = true;
		}
		if (Health > 1) {
			agent.SetDestination (TRG2.position);
			agent.stoppingDistance = 5;
			// Stops 5 short of the player, so "X" is zero or less on arrival.
			anim.SetFloat ("X", DistanceOfPlayer - 5);
		}
		if (Shoot) {
			// The enemy's own height is used so it only turns about the vertical axis.
			this.transform.LookAt (new Vector3 ((TRG2.position.x), this.transform.position.y, TRG2.position.z));
			anim.SetFloat ("Y", ShootTimer);
			ShootTimer++;
			// Fires when the count passes 50 and restarts at 1, so after the first shot one fires
			// every 50 steps.
			if (ShootTimer >= 50 && ShootTimer > 50f) {
				AudioShoot.enabled = false;
				AudioShoot.enabled = true;
				Transform Shoot1 = Instantiate (Bullet, ShootPoint.position, Quaternion.identity);
				// Spread comes from aiming up to 0.5 units off the player on each axis.
				Shoot1.LookAt (TRG2.position+new Vector3(UnityEngine.Random.Range (-0.5f, 0.5f),UnityEngine.Random.Range (-0.5f, 0.5f),UnityEngine.Random.Range (-0.5f, 0.5f)));
				ShootTimer = 1f;
			}
			}
	}

	void Update(){

		// Range ignores height, so it only depends on horizontal distance.
		float DistanceOfShoot = Vector3.Distance (this.transform.position, new Vector3 ((TRG2.position.x), this.transform.position.y, TRG2.position.z));

		if (DistanceOfShoot < 5f && Health > 1) {
			Shoot = true;
		} else {
			Shoot = false;
			// anim is destroyed on death, hence the check.
			if (anim) anim.SetFloat ("Y", 0);
		}
		if (DistanceOfPrigrada == 0)
			PrigradaTimer++;
		else
			PrigradaTimer = 1;
		// Past 800 frames of PrigradaTimer, 20 health is added and the count restarts.
		if (PrigradaTimer > 800) {
			Health += 20;
			PrigradaTimer = 0;
		}


		DistanceOfPlayer=Vector3.Distance (transform.position, TRG2.position);
	}
}

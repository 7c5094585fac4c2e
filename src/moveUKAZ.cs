/*
 * Reads a UI drag as a joystick and moves the player's CharacterController each LateUpdate. The
 * offset from the press point is clamped to length 1, turned into Player's local frame and
 * multiplied by Speed, with gravity added every frame. Roll stores the last stick direction and
 * moves along it while HP.roll is set. go and SP push the player forward in a series of timed
 * steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class moveUKAZ : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IDragHandler,IBeginDragHandler
{
	public float X;
	public float Y;
	public Transform Ukaz;
	public float DIST1;
	public Transform Player;
	public Transform Player2;
	public CharacterController charControl;
	public bool isgound;
	public float Speed = 6f;
	public float JumpForce = 8f;
	public float Gravity = 20f;
	public Animator anim;
	public bool StickGoBack;
	public Health HP;
	public Health_MULTIPLAYER HP2;
	public bool fly;
	public float start_Height;
	public bool Fly_down;
	public float Fly_Time;
	public GameObject Effect_OF_Fly;
	public Offline_Pers script;
	public bool Down;
	public AudioClip[] CLP;
	public AudioSource Shoot_Sound;
	public int Fly_Force = 8;

	private Coroutine goRoutine;

	public void OnPointerDown(PointerEventData eventData)
	{
		StartPos = eventData.position;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Release clears the offset, so the next grounded frame has no horizontal movement.
		GoPos = Vector2.zero;
	}

	public void OnDrag(PointerEventData eventData)
	{

		// The offset is start minus current, and MovePlayer negates it so the stick follows the
		// finger.
		GoPos = StartPos - eventData.position;

	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		anim.SetTrigger ("go");
	}

	void Start () {
	}

	void LateUpdate()
	{
		anim.SetFloat ("X", state.x);
		anim.SetFloat ("Y", state.y);

		if (HP.roll) {
			// During a roll, movement follows the stored direction at 2.5 times with double
			// gravity, and MovePlayer is skipped.
			MoveDerecton = new Vector3 (anim.GetFloat ("LastX"), 0, anim.GetFloat ("LastY"));
			MoveDerecton = Player.TransformDirection (MoveDerecton);
			MoveDerecton = MoveDerecton * 2.5f;
			MoveDerecton.y -= Gravity * Time.deltaTime*2f;
			charControl.Move (MoveDerecton * Time.deltaTime);
		}
		isgound = charControl.isGrounded;
		MovePlayer();

	}
	public void Jump()
	{
		// Only from the ground; MoveDerecton.y then loses gravity each frame, so JumpForce 8 and
		// Gravity 20 rise for 0.4 seconds.
		if (isgound) {
			MoveDerecton.y = JumpForce;
			charControl.Move(MoveDerecton * Time.deltaTime);
			if (anim.GetLayerWeight (1) == 1) {
				anim.SetTrigger ("jump");
			} else {
				anim.SetTrigger ("jump");
			}
			anim.SetBool ("ISGR", false);
		}
	}

	public void Roll()
	{
		// A roll needs ground contact, no roll running and a nonzero stick value.
		if (isgound == true&&!HP.roll) {
			if( anim.GetFloat("X") != 0 ||  anim.GetFloat("Y") != 0 )
			{	
				anim.SetFloat ("LastX", anim.GetFloat ("X"));
				anim.SetFloat ("LastY", anim.GetFloat ("Y"));
				anim.Play ("ROLL");
				HP.hends (1);
				HP.roll = true;
				HP.EndRoll ();

			}
		}
	}
	public void Stop()
	{
	}

	public IEnumerator SP()
	{
		int i = 20;
		while (i > 0) {
			// Twenty moves 0.03 s apart, speed falling from 8 to 0.4 per second along Player2's
			// forward.
			charControl.Move (Player2.forward*Time.deltaTime*i/2.5f);
			i--;
			yield return new WaitForSeconds (0.03f);
		}
	}

	public void go()
	{
		// A running push is stopped first, so two never stack.
		if (goRoutine != null)
			StopCoroutine (goRoutine);
		goRoutine = StartCoroutine (g ());
	}

	public IEnumerator g()
	{
		int i = 0;
		while (i < 15) {

			// Fifteen moves 0.03 s apart, with speed rising from 0 to 14 per second.
			charControl.Move (Player2.forward*Time.deltaTime*i);
			i++;

			yield return new WaitForSeconds (0.03f);
		}
	}

	void MovePlayer()
	{
		if (!HP.roll)
		{		
			if (HP.health > 0) {
				if (isgound) {
					anim.SetBool ("ISGR", true);
					// Example: GoPos (-120,-50) becomes (120,50), clamped to about (0.92,0.38), so
					// any drag beyond one pixel is full speed.
					state = Vector2.ClampMagnitude (new Vector2 (GoPos.x * (-1), GoPos.y * (-1)), 1f);
					MoveDerecton = new Vector3 (state.x, 0, state.y);
					MoveDerecton = Player.TransformDirection (MoveDerecton);
					MoveDerecton *= Speed;
				}
			} else {
				MoveDerecton = new Vector3 (0f, -5f, 0f);
			}
			// Gravity builds only in the air, because a grounded frame rebuilds MoveDerecton with
			// y 0.
			MoveDerecton.y -= Gravity * Time.deltaTime;
			charControl.Move (MoveDerecton * Time.deltaTime);
		}
	}

    public Vector3 MoveDerecton = Vector3.zero;
    public Vector2 StartPos;
    public Vector2 GoPos;
    public Vector2 state;
}

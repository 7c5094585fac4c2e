/*
 * Turns drags on a UI element into camera look angles. A press records the start point and
 * restores the stored totals. Each drag adds the pixel offset to those totals, sets yaw on Kamera1
 * and sets pitch on Kamera2. A release keeps the totals as the new base and copies all four values
 * into Offline_Pers, while LateUpdate eases MainObjPlayer toward Kamera1 every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class NewCameraController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IDragHandler,IBeginDragHandler{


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
	public Animator anim;
	public Health HP;

	public Offline_Pers script;
	public Transform MainObjPlayer;
	private float lerp;

	// Use this for initialization
	void Start () {
	
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// A new drag continues from the totals left by the last one, not from zero.
		StartTarget = eventData.position;
		MaxDistance = MaxMaxDistance;
		MaxDistance2 = MaxMaxDistance2;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		X_Distance = 0f;
		Y_Distance = 0f;
		// X_Distance was just zeroed, so the live yaw becomes the stored yaw unchanged, and the
		// pitch base is capped at 250.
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
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (HP.health > 0) {
			// Horizontal offset is negated so dragging right raises yaw; e.g. start (100,100), now
			// (160,70) gives X_Distance 60, Y_Distance 30.
			X_Distance = StartTarget.x - eventData.position.x;
			X_Distance = X_Distance * (-1f);
			Y_Distance = StartTarget.y - eventData.position.y;
			MaxDistance = MaxMaxDistance + X_Distance;
			MaxDistance2 = MaxMaxDistance2 + Y_Distance;
			anim.SetFloat ("vzglad", MaxDistance2 * (-1f));
			// Five pixels of total offset make one degree, so MaxDistance 450 gives a yaw of 90
			// degrees.
			Kamera1.rotation = Quaternion.Euler (0, MaxDistance / 5f, 0);
			// Pitch only changes inside (-250, 250), which is ±50 degrees, and anything at or
			// below -250 is held at -250.
			if (MaxDistance2 < 250 && MaxDistance2 > -250) {
				Kamera2.localRotation = Quaternion.Euler (MaxDistance2 / 5f, 0, 0);
			}
			if(MaxDistance2 <= -250f){
				MaxDistance2=-250.0f;
			}


		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{

	}


	void LateUpdate () {
		// The step toward the camera is Time.deltaTime*10, about 0.17 at 60 fps, so the body
		// trails the camera briefly.
		MainObjPlayer.rotation = Quaternion.Lerp (MainObjPlayer.rotation, Kamera1.rotation, Time.deltaTime * 10);
	}





}

/*
 * Makes a UI image into a drag pad that steers the anim_RUKI animator. A press shows ClickSprite
 * and records the start point, and starting a drag sets "ONZOR". Dragging feeds the offset, scaled
 * by 1/300, into "X" and "Y", and a release restores the sprite and clears all three.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ObzorLightsiber : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IDragHandler,IBeginDragHandler{
	public Vector2 startPos;
	public Vector2 realpos;
	private Image img;
	private Sprite startSprite;
	public Sprite ClickSprite;
	public Animator anim_RUKI;
	public Animator anim_LAZER;
	public AudioClip[] clips;
	public AudioSource aud;
	private float XRate;
	private float YRate;
	// Use this for initialization
	void Start () {
		img = GetComponent<Image> ();
		startSprite = img.sprite;
	}


	public void OnPointerDown(PointerEventData eventData)
	{
		img.sprite = ClickSprite;
		startPos = eventData.position;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		img.sprite = startSprite;
		anim_RUKI.SetFloat ("X", 0f);
		anim_RUKI.SetFloat ("Y", 0f);
		anim_RUKI.SetBool ("ONZOR",false);
	}

	public void OnDrag(PointerEventData eventData)
	{
		// A 150-pixel drag right gives X 0.5, and values are unclamped past 300 pixels.
		anim_RUKI.SetFloat ("X", (eventData.position.x - startPos.x) / 300f);
		anim_RUKI.SetFloat ("Y", (eventData.position.y - startPos.y) / 300f);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		anim_RUKI.SetBool ("ONZOR", true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}

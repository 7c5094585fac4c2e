/*
 * Turns pointer input into a virtual joystick that drives an animator. Child 0 is the knob: while
 * dragging it follows the pointer but stays within Range of the joystick's own position, and it
 * snaps back to the center on release. Pointer down, drag start and pointer up drive the "stop"
 * and "go" triggers. In LateUpdate, the "X" and "Y" animator floats ease toward the Stick
 * transform's local offset divided by 70.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Toush_Ship : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler
{
    public Resolution[] resolutions;

    Transform _joystickTransform;

    public float dist;
    public float Range = 10f;

    bool StickGo;
    public float clamp;

    public Animator anim;

    public bool Go;
    public bool CanGO;

    public Transform Stick;

    // Use this for initialization
    void Start() {
        _joystickTransform = transform.GetChild(0);
        _joystickTransform.localPosition = Vector2.zero;
    }

    void LateUpdate()
    {

        // The lerp factor is deltaTime times 5. A Stick x offset of 35 gives a target of 0.5,
        // which the float approaches over successive frames.
        anim.SetFloat("X", Mathf.Lerp(anim.GetFloat("X"), Stick.localPosition.x / 70, Time.deltaTime * 5f));
        anim.SetFloat("Y", Mathf.Lerp(anim.GetFloat("Y"), Stick.localPosition.y / 70, Time.deltaTime * 5f));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        anim.ResetTrigger("stop");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Returning the knob to zero here is what recenters it, because no other code shown resets
        // it after a drag.
        _joystickTransform.localPosition = Vector2.zero;
        anim.SetTrigger("stop");
        anim.ResetTrigger("go");
    }

    public void OnDrag(PointerEventData Data)
    {

        dist = Vector2.Distance(transform.position, Data.position);

        if (dist < Range)
            _joystickTransform.position = Data.position;
        else
        {
            float spacing = Data.position.x - transform.position.x;
            float spacing2 = Data.position.y - transform.position.y;

            // With Range 10 and a pointer offset of (30,40), the distance is 50, so the knob is
            // clamped to (6,8) from the center, on the same line but at the rim.
            Vector2 clampedVector = Vector2.ClampMagnitude(new Vector2(spacing, spacing2), Range);

            _joystickTransform.position = clampedVector + new Vector2(transform.position.x, transform.position.y);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        anim.SetTrigger("go");
    }

    public void OnEndDrag(PointerEventData Data)
    {

        // Go is cleared here but is not read anywhere in this class.
        Go = false;
    }
}

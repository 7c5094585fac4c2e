/*
 * Turns drags on this UI element into camera rotation: horizontal drag yaws Kamera1 and vertical
 * drag pitches Kamera2. Each drag adds the pointer's offset from where it went down to a stored
 * base. Releasing the pointer makes the result the new base.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Camera_Controller_Only : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler
{
    public float MaxDistance;
    public float MaxMaxDistance;
    public float MaxDistance2;
    public float MaxMaxDistance2;

    private Vector2 StartTarget;
    public float X_Distance;
    public float Y_Distance;

    public Transform Kamera1;
    public Transform Kamera2;

    void Start()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartTarget = eventData.position;
        MaxDistance = MaxMaxDistance;
        MaxDistance2 = MaxMaxDistance2;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        X_Distance = 0;
        Y_Distance = 0;
        MaxMaxDistance = MaxDistance + X_Distance;
        // The vertical base is capped at 250, which at 5 pixels per degree is 50° of pitch.
        if (MaxDistance2 < 250)
        {
            MaxMaxDistance2 = MaxDistance2 + Y_Distance;
        }
        else
        {
            MaxMaxDistance2 = 250;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        X_Distance = StartTarget.x - eventData.position.x;
        X_Distance = X_Distance * -1;
        Y_Distance = StartTarget.y - eventData.position.y;
        MaxDistance = MaxMaxDistance + X_Distance;
        MaxDistance2 = MaxMaxDistance2 + (Y_Distance);
        // Five pixels make one degree: a 100-pixel drag to the right from a base of 0 gives
        // MaxDistance 100 and a yaw of 20°.
        Kamera1.rotation = Quaternion.Euler(0, MaxDistance / 5, 0);
        // Pitch updates only inside ±250, so Kamera2 stays within ±50°; below that range the value
        // is pinned at -250.
        if (MaxDistance2 < 250 && MaxDistance2 > -250)
        {
            Kamera2.localRotation = Quaternion.Euler(MaxDistance2 / 5, 0, 0);
        }
        if (MaxDistance2 <= -250)
        {
            MaxDistance2 = -250;
        }
        X_Distance = StartTarget.x - eventData.position.x;
        X_Distance = X_Distance * -1;
        Y_Distance = StartTarget.y - eventData.position.y;
        MaxDistance = MaxMaxDistance + X_Distance;
        MaxDistance2 = MaxMaxDistance2 + (Y_Distance);
        Kamera1.rotation = Quaternion.Euler(0, MaxDistance / 5, 0);
        if (MaxDistance2 < 250 && MaxDistance2 > -250)
        {
            Kamera2.localRotation = Quaternion.Euler(MaxDistance2 / 5, 0, 0);
        }
        if (MaxDistance2 <= -250)
        {
            MaxDistance2 = -250;
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
    }
}

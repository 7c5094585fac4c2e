/*
 * Moves a camera pivot from an on-screen stick and spawns Bullet wherever a tap hits the scene.
 * Update reads the stick's local offset each frame: y moves the pivot along its own z axis and x
 * turns it around y. OnPointerDown casts a ray from the tap through the main camera. On a hit
 * within 10001 units it stores the point in PosOfTarget and instantiates Bullet there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public partial class StaticCameraExplosion : MonoBehaviour, IPointerDownHandler {
    Vector3 PosOfTarget;

    Camera Cam;

    public GameObject Bullet;

    public Transform PivotCam;

    public Transform Stick;

    // Use this for initialization
    void Start()
    {
        Cam = Camera.main;

        PosOfTarget = PivotCam.position;
    }

    // Update is called once per frame
    void Update () {

        // With a stick offset of (50, 60), the pivot moves 0.1 units forward and turns 0.2 degrees
        // on each frame.
        PivotCam.Translate(new Vector3(0, 0, Stick.localPosition.y / 600));
        PivotCam.Rotate(0f, Stick.localPosition.x/250, 0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Ray ray = Cam.ScreenPointToRay(eventData.position);

        RaycastHit hit;

        // A miss spawns nothing and leaves PosOfTarget unchanged.
        if (Physics.Raycast(ray, out hit,10001))
        {
            PosOfTarget = hit.point;

            Instantiate(Bullet, hit.point, Quaternion.identity);
        }
    }
}

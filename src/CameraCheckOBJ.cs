/*
 * Keeps a third-person camera point from clipping through walls, switches between first and third
 * person, and runs a death camera. While the player is alive and in third person, Update casts a
 * ray from Point1 and either pulls Point2 in front of any hit or backs it out again. After
 * kill(0), Update flies deathCam toward DeathKillTarget instead.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CameraCheckOBJ : MonoBehaviour
{
    Vector3 StartPos;
    public Vector3 FirstFacePosition;
    public Transform Point1;
    public Transform Point2;
    public float distance;
    public float Set = 2f;
    public bool FirstFace;
    public GameObject OBJ_disabled;
    public Animator anim;
    public GameObject HUD;
    public int hud;
    private SettingsInGame Settings;
    public bool Death;
    public Transform deathCam;
    public Transform DeathKillTarget;
    private Health HP;
    public Camera cam;

    void Start()
    {
        HP = FindObjectOfType<Health>();
        // Saved so ResetFace can return Point2 to the third-person spot; Update leaves Point2
        // alone in first person.
        StartPos = Point2.localPosition;
        Settings = FindObjectOfType<SettingsInGame>();
    }

    void Update()
    {
        if (!Death)
        {
            if (!FirstFace)
            {
                distance = Vector3.Distance(Point1.position, Point2.position);
                RaycastHit hit;
                Ray ray = new Ray(Point1.position, Point1.forward);
                if (Physics.Raycast(ray, out hit, Set))
                {
                    // With Set = 2, a hit 1.5 units ahead puts Point2 at the hit point, nudged
                    // 1/30 of a unit along its own forward.
                    Point2.position = hit.point + (Point2.forward / 30);
                }
                else if (distance < Set)
                {
                    // With no hit and less than Set apart, Point2 steps 0.2 along its parent's -Z
                    // each frame until the distance reaches Set.
                    Point2.localPosition -= new Vector3(0, 0, 0.2f);
                }
            }
        }
        else
        {
            // Aims one unit below the target and closes part of the gap each frame, so the camera
            // slows as it gets near.
            deathCam.LookAt(DeathKillTarget.position - Vector3.up);
            deathCam.position = Vector3.Lerp(deathCam.position, DeathKillTarget.position, Time.deltaTime);
        }
    }

    public void kill(int kl)
    {
        if(kl == 0)
        {
            cam.enabled = false;
            deathCam.gameObject.SetActive(true);
            Death = true;
        }
        if (kl == 1)
        {
            deathCam.gameObject.SetActive(false);
            // Reviving enables the Camera on Point2 and parks deathCam two units up, ready for the
            // next death.
            Point2.GetComponent<Camera>().enabled = true;
            deathCam.localPosition = Vector3.zero + Vector3.up * 2;
            Death = false;
        }
    }

    /// <summary>
    /// Toggles first/third person. Going first person hides OBJ_disabled, sets an arms layer chosen
    /// by team tag, and shows the HUD only when the HUD setting is 1; going back clears that layer.
    /// </summary>
    public void ResetFace()
    {
        if (!FirstFace)
        {
            Point2.localPosition = FirstFacePosition;
            if (OBJ_disabled)
            {
                OBJ_disabled.SetActive(false);
            }
            anim.SetBool("oneface", true);
            if (HP.TEG == "clones")
            {
                anim.SetLayerWeight(2, 1f);
            }
            else
            {
                anim.SetLayerWeight(5, 1f);
            }
            if(Settings.sv.HUD == 1)
            {
                HUD.SetActive(true);
            }
            FirstFace = true;
        }
        else
        {
            Point2.localPosition = StartPos;
            if (OBJ_disabled)
            {
                OBJ_disabled.SetActive(true);
            }
            anim.SetBool("oneface", false);
            if (HP.TEG == "clones")
            {
                anim.SetLayerWeight(2, 0f);
            }
            else
            {
                anim.SetLayerWeight(5, 0f);
            }
            HUD.SetActive(false);
            FirstFace = false;
        }
    }

}

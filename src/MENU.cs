/*
 * Drives a menu screen: a sliding transition between two cameras, saving the nickname field to
 * PlayerPrefs, switching quality, icons and menu panels, loading scenes and opening external
 * pages. Most actions end by playing the click sound CLP[0].
 */
using UnityEngine;
using UnityEngine.UI;
public class MENU : MonoBehaviour {
    public Camera cam1, cam2;
    public bool flash;
    public float camID;
    public bool right, left;
    public GameObject menu;
    public Transform knTarget;
    public GameObject SP1, SP2, SP3;
    public AudioClip[] CLP;
    public AudioSource Shoot_Sound;
    public InputField NickNameFind;

    void Start()
    {
        NickNameFind.text = PlayerPrefs.GetString("nickname");
    }

    void Update()
    {
        if (flash)
        {
            // Over about one second camID rises from 0 to 1, and both viewports shift right by
            // that amount. At camID 0.5, cam1 sits at x 0.5 and cam2 at -0.5, so cam2 slides in as
            // cam1 slides out.
            if (right)
            {
                if (camID < 1)
                {
                    camID += Time.deltaTime;
                    cam1.rect = new Rect(camID, 0, 1, 1);
                    cam2.rect = new Rect(camID -1, 0, 1, 1);
                }
                else
                {
                    camID = 0;
                    right = false;
                    flash = false;
                    // When the slide is done, camID is reset and both viewports are parked at x -1
                    // and 1, outside the 0 to 1 screen range.
                    cam1.rect = new Rect(-1, 0, 1, 1);
                    cam2.rect = new Rect(1, 0, 1, 1);
                }
            }
            if (left)
            {
                // This branch only moves camID toward 0 and never changes a viewport; if camID is
                // already 0 or more, the transition ends at once.
                if (camID < 0)
                {
                    camID += Time.deltaTime;
                }
                else
                {
                    left = false;
                    flash = false;
                }
            }
        }
    }
    public void QUALITY(int Q)
    {
       QualitySettings.SetQualityLevel(Q);
    }

    public void Save_NickName() {
        PlayerPrefs.SetString("nickname", NickNameFind.text);
    }

    public void IKONS(int IK) {
        // A value of 1 shows SP1 alone, 2 shows all three and 3 hides all of them; any other value
        // leaves them as they are but still plays the sound.
        if (IK == 1)
        {
            SP1.SetActive(true);
            SP2.SetActive(false);
            SP3.SetActive(false);
        }
        if (IK == 2)
        {
            SP1.SetActive(true);
            SP2.SetActive(true);
            SP3.SetActive(true);
        }
        if (IK == 3) {
            SP1.SetActive(false);
            SP2.SetActive(false);
            SP3.SetActive(false);
        }
        Shoot_Sound.PlayOneShot(CLP[0]);
    }

    public void PLAY(int SCENE)
    {
        Application.LoadLevel(SCENE);
       
    }
    public void URL(int LincksID) {
    // IDs 1 to 7 each open a fixed external page; any other ID opens nothing but still plays the
    // click.
    if(LincksID == 1)
    {
        Application.OpenURL("https://vk.com/team_member_one");
    }
    if(LincksID == 2)
    {
        Application.OpenURL("https://vk.com/team_member_two");
    }
    if (LincksID == 3)
    {
        Application.OpenURL("https://vk.com/team_member_three");
    }
    if (LincksID == 4)
    {
        Application.OpenURL("https://vk.com/studio_page");
    }
    if (LincksID == 5)
    {
        Application.OpenURL("https://vk.com/team_member_four");
    }
    if (LincksID == 6)
    {
        Application.OpenURL("https://www.instagram.com/studio_company/?hl=ru");
    }
    if (LincksID == 7)
    {
        Application.OpenURL("https://www.facebook.com/login/?next=https%3A%2F%2Fwww.facebook.com%2Fgroups%2Fstudio_group%2F");
    }
        Shoot_Sound.PlayOneShot(CLP[0]);
    }
    public void KNT(Transform TRG) {
        knTarget.localPosition = TRG.localPosition;
    }
    /// <summary>
    /// menu must already hold a panel, because that panel is hidden before MU replaces it.
    /// </summary>
    public void SetMenu(GameObject MU) {
        menu.SetActive(false);
        menu = MU;
        menu.SetActive(true);
        Shoot_Sound.PlayOneShot(CLP[0]);
    }
    public void ClickSound() {
        Shoot_Sound.PlayOneShot(CLP[0]);
    }
}

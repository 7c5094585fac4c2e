/*
 * Keeps the battle score and runs the ending. Two sliders start at Count_Of_Teams, and
 * SetCountForTeam takes one unit off a side while OnPlay is set. When either side reaches zero,
 * the player's team decides win or defeat, the player's camera and HUD are removed, and this
 * object's own camera takes over and eases back to its starting pose.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Mission_Manager : MonoBehaviour {
	Vector3 StarPos;
	Quaternion StartRot;

	[Range(10,500)]
	public int Count_Of_Teams;
	public Slider droids, clones;
     Camera cam;
     bool Camera_Go;
    public bool OnPlay;
     Animator anim;
    public GameObject PLayer;
    public GameObject WINText,DeffeatText,TEXT;
    public AudioClip clp1, clp2;
    public AudioSource aud;
    public Text ClonesCount, DroidsCount;
    public GameObject ReloadButton;
	
	void Start () {
		ClonesCount.text = string.Format ("" + Count_Of_Teams);
		DroidsCount.text = string.Format ("" + Count_Of_Teams);
		anim = GetComponent<Animator> ();
		// The start pose is stored so the ending camera can glide back to it in Update.
		StarPos = transform.position;
		StartRot = transform.rotation;
		cam = GetComponent<Camera> ();
         droids.maxValue = Count_Of_Teams;
         clones.maxValue = Count_Of_Teams;
         droids.value = droids.maxValue;
         clones.value = clones.maxValue;
         
	}
	
	void Update () {
         if (Camera_Go)
         {
             // Each frame covers a fraction of the remaining gap, about 0.33% for position and
             // 0.11% for rotation at 60 fps. The camera therefore approaches the start pose
             // without ever reaching it exactly.
             transform.position = Vector3.Lerp(transform.position, StarPos, Time.deltaTime / 5f);
             transform.rotation = Quaternion.Lerp(transform.rotation, StartRot, Time.deltaTime / 15f);
         }
	}

     public void SetCountForTeam(int CounterFor)
     {
         if (OnPlay)
         {
             // A value of 0 counts against clones; any other value counts against droids.
             if (CounterFor == 0) clones.value--;
             else droids.value--;
             ClonesCount.text = string.Format("" + clones.value);
             DroidsCount.text = string.Format("" + droids.value);

             if (clones.value <= 0 || droids.value <= 0)
             {

                 PLayer.GetComponent<Health>().OffIMGs();
                 PLayer.tag = "Untagged";

                 // A player whose TEG is neither "clones" nor "droids" gets no win or defeat text,
                 // but the rest of the ending still runs.
                 if (clones.value <= 0)
                 {
                     if (PLayer.GetComponent<Health>().TEG == "clones")
                     {
                         DeffeatText.SetActive(true);
                         aud.PlayOneShot(clp2);
                     }
                     else if (PLayer.GetComponent<Health>().TEG == "droids")
                     {
                         WINText.SetActive(true);
                         aud.PlayOneShot(clp1);
                     }
                 }
                 if (droids.value <= 0)
                 {
                     if (PLayer.GetComponent<Health>().TEG == "clones")
                     {
                         WINText.SetActive(true);
                         aud.PlayOneShot(clp1);
                     }
                     else if (PLayer.GetComponent<Health>().TEG == "droids")
                     {
                         DeffeatText.SetActive(true);
                         aud.PlayOneShot(clp2);
                     }
                 }
                 ReloadButton.SetActive(true);
                 // The main camera's position is copied before that camera is destroyed, so the
                 // glide starts from the player's last view.
                 transform.position = Camera.main.transform.position;
                 Destroy(PLayer.GetComponent<AudioSource>());
                 Destroy(GameObject.FindWithTag("MainCamera"));
                 Destroy(GameObject.Find("HUD"));
                 cam.enabled = true;
                 Camera_Go = true;
                 // Clearing OnPlay makes any later calls do nothing.
                 OnPlay = false;
                 anim.enabled = true; 
             }
         }
    }

    public void Cleen_Of_Units(int P) {
        if (P == 0) {

        }
    }

     public void LoadScene(int l) {
         Application.LoadLevel(l);
     }
}

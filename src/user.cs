/*
 * Controls an interactable trigger. Any collider that enters plays CLP[0], sets the animator's
 * "use" bool and plays PS if one is assigned; leaving plays the clip again and clears "use". BL is
 * set only for colliders tagged "Player" or "willager" and is never cleared here. USE(1) disables
 * the object's own collider and USE(2) enables it again.
 */
using UnityEngine;

public class user : MonoBehaviour {

    public bool BL;

    public Animator anim;

    Collider COL;

    public AudioSource AUD;
    public AudioClip[] CLP;

    public ParticleSystem PS;

	// Use this for initialization
	void Start () {
        COL = GetComponent<Collider>();
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.transform.tag == "Player" || (Other.transform.tag == "willager"))
        {
            BL = true;
        }

        // The sound and animation run for any entering collider, whatever its tag.
        AUD.PlayOneShot(CLP[0]);

        anim.SetBool("use", true);

        // The true argument also plays the particle system's child systems.
        if(PS != null)
        PS.Play(true);

    }

    void OnTriggerExit()
    {
        
        AUD.PlayOneShot(CLP[0]);
        anim.SetBool("use", false);
    }

	/// <summary>
	/// Values other than 1 and 2 are ignored. While the collider is disabled, no further trigger
	/// events fire.
	/// </summary>
	public void USE(int i)
    {
        if (i == 1)
        {
            COL.enabled = false;
        }
        if (i == 2)
        {
            COL.enabled = true;
        }
    }
}

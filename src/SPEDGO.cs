/*
 * Puts a character into a physics-driven knockback when Explose is called, then picks its landing
 * animations from how it moves. Explose turns off the NavMeshAgent and the BOTS_II script, enables
 * col2 and makes the Rigidbody non-kinematic. It then turns the character away from the blast
 * point and pushes it forward and up with random forces. Once col2 is enabled, Update records the
 * horizontal heading in RotateHalperDirect and the Rigidbody speed. OnTriggerStay reads both to
 * choose between the "turn" state and settling on the ground. The trigger enter and exit handlers
 * toggle fly and the animator "fly" bool, ignoring colliders tagged "explosion" or "clones".
 */
using UnityEngine;
using UnityEngine.AI;

public partial class SPEDGO : MonoBehaviour {
    Vector3 lastPos, goPose;

    public Animator Anim;

    public BoxCollider col2;

    public float dist;
     bool AddForce;

    public bool fly;

    AudioSource AUD;

    public AudioClip[] AudS;
    public AudioClip[] AudS_Armor;

    public Rigidbody RGB;

    public float speed;

    public Transform RotateHalperDirect;

    public Transform Body;

    NavMeshAgent nav;

    public BOTS_II Script;

    // Use this for initialization
    void Start () {
        nav = GetComponent<NavMeshAgent>();

        AUD = GetComponent<AudioSource>();

        lastPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {

        if (col2.enabled)
        {
            dist = Vector3.Distance(lastPos, transform.position);

            // The heading only refreshes after more than 0.1 units of travel, and lastPos stays
            // put until then, so slow drift adds up: three frames of 0.04 each reach 0.12 and
            // trigger one update.
            if (dist > 0.1f)
            {

                goPose = transform.position - lastPos;

                // The y component is zeroed so the helper only yaws and never pitches toward
                // vertical motion.
                RotateHalperDirect.rotation = Quaternion.LookRotation(new Vector3(goPose.x, 0, goPose.z));

                lastPos = transform.position;
            }

            // OnTriggerStay compares this speed with the thresholds 1 and 5.
            speed = RGB.velocity.magnitude;
        }
    }

    void FixedUpdate()
    {
        if (AddForce)
        {
            Anim.Play("взрыв");
            AddForce = false;
        }
        
    }

    public void Explose(Vector3 ExpPos)
    {
        if (nav != null)
        {
            nav.enabled = false;
            
        }

        if(Script)
        {
            Script.health = 0;
            Script.enabled = false;
        }


        Body.rotation = Quaternion.Euler(0, 0, 0);

        // The integer overload of Random.Range excludes its upper bound, so SndID runs from 0 to
        // Length-1.
        int SndID = Random.Range(0, AudS.Length);
        AUD.PlayOneShot(AudS[SndID]);

        Rigidbody RGBess = GetComponent<Rigidbody>();

        col2.enabled = true;

        if (!fly)
        {
            Anim.Play("2");
        }


       // gg first holds the offset from the character to the blast. Subtracting it from the
       // position mirrors the blast point through the character: with the character at (0,0,0) and
       // the blast at (3,0,4), the LookAt target is (-3,0,-4), so forward points away from the
       // blast.
       Vector3 gg = ExpPos - transform.position;
       

       

        gg = transform.position - gg;
        transform.LookAt(new Vector3(gg.x, transform.position.y, gg.z));

        RGBess.isKinematic = false;

        // The integer overload gives a force from 250 to 499 along each axis, applied forward
        // first and then up.
        RGBess.AddForce(transform.forward * Random.Range(250, 500));
        RGBess.AddForce(transform.up * Random.Range(250, 500));
        Anim.Play("взрыв");

        Anim.SetBool("turn", false);
    }

    void OnTriggerEnter(Collider col)
    {

        // Landing on anything except explosion or clone colliders ends flight, and the armor clip
        // plays on every trigger entry whatever the tag.
        if (col.tag != "explosion" & col.tag != "clones")
        {
            fly = false;
            Anim.SetBool("fly", false);
        }
        

            int SndID = Random.Range(0, AudS_Armor.Length);
        AUD.PlayOneShot(AudS_Armor[SndID]);
    }

    void OnTriggerExit(Collider col)
    {

        if (col.tag != "explosion" & col.tag != "clones" & !fly)
        {
            Anim.SetBool("fly", true);
            fly = true;
        }


    }
    void OnTriggerStay(Collider col)
    {

        if (col2.enabled)
        {
            // The ray starts 0.1 above the pivot, so a pivot resting on a surface still has that
            // surface below the ray's origin.
            Ray ray = new Ray(transform.position + new Vector3(0, 0.1f, 0), Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 111f))
            {
                // Only the normal's y and z build the facing. A flat normal (0,1,0) gives (0,0,1),
                // so the character faces world +z with no tilt, and the normal's x is ignored.
                Vector3 normalAngle = new Vector3(0, -hit.normal.z, hit.normal.y);
                transform.rotation = Quaternion.LookRotation(normalAngle);
            }

            // fly is cleared first, so the !fly test below passes whenever the tag test passes.
            fly = false;

            if (col.tag != "explosion" & col.tag != "clones" & !fly)
            {
                // A speed of exactly 1, or of 5 and above, matches neither branch and leaves the
                // animator as it was.
                if (speed > 1 & speed < 5)
                {
                    Anim.SetBool("turn", true);
                    Body.rotation = RotateHalperDirect.rotation;
                }
                else if (speed < 1)
                {
                    Anim.SetBool("fly", false);
                    fly = false;
                    Anim.SetBool("turn", false);
                }
            }




        }
    }
}

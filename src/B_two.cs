/*
 * Drives an agent-based character that chases Target and keeps a camera pinned to its head. The
 * movement animation state is chosen each frame by distance. Shoot, panch and sound act on the
 * current Target and the audio clips, and panch clears Target, which drops the animator back to
 * state 0 on the next Update.
 */
using UnityEngine;
using UnityEngine.AI;

public class B_two: MonoBehaviour
{
    public AudioSource AUD;
    public AudioClip[] CLP;


   public Transform Camera;
    public NavMeshAgent agent;
    public Transform Target;
    public Transform Head;
    private float DIST;
    private Animator anim;

    public POOLS script2;

    public Transform ShootPoint;
    public ParticleSystem PS;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if(Target != null)
        {
            DIST = Vector3.Distance(transform.position, Target.position);        
            agent.SetDestination(Target.position);

            // The cutoff is 2 units: a DIST of 2.5 gives muve 1, and a DIST of exactly 2.0 gives
            // muve 2.
            if (DIST > 2)
            {
                anim.SetInteger("muve", 1);
            }
            else
            {
                anim.SetInteger("muve", 2);
            }
        }
        else
        { 
            anim.SetInteger("muve", 0);
        }

        


        Camera.position = Head.position;
        Camera.rotation = transform.rotation;
       
    }

    public void Shoot(int T)
    {
        // Only T equal to 0 fires. It takes a pooled bullet at ShootPoint, passes this object's
        // name, then plays the flash and clip index 1.
        if(T == 0)
        {
           script2.StartBullet(ShootPoint.position, ShootPoint.rotation,false,transform.name);
           PS.Play(true);
           AUD.PlayOneShot(CLP[1]);
        }        
    }
    public void panch()
    {
        // Only targets carrying BOTS_II take the 200 damage.
        if(Target.GetComponent<BOTS_II>())
        {
            Target.GetComponent<BOTS_II>().health -= 200;
            Target.GetComponent<Animator>().Play("NOD");
            Target = null;
        }
    }
    public void sound()
    {
        AUD.PlayOneShot(CLP[0]);
       
    }


}

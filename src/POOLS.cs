/*
 * Holds a fixed ring of pre-made copies of one prefab and reuses them round-robin. StartBullet and
 * SetDecal each advance Nomer and place the next slot, so with N slots the call after the Nth
 * reuses the first. HIT and KILL_EFFECT play feedback sounds and an animation.
 */
using UnityEngine;

public class POOLS : MonoBehaviour
{
    public bool Decals;

    public Transform[] Bullets;
    public Transform Bullet;
    public int Nomer;
    public AudioSource AUD;
    public AudioClip[] CLP;
    public Animator HitEffect;
    // Use this for initialization
    void Start()
    {
        // The inspector-set array length decides the pool size; every slot is replaced with a
        // fresh, inactive clone.
        for (int i = 0; i < Bullets.Length; i++)
        {
            Transform A = Instantiate(Bullet, transform.position, Quaternion.identity);
            if (!Decals)
            {
                A.GetComponent<Laser_Hit_Of_Raycast>().UronSound = false;
                A.GetComponent<Laser_Hit_Of_Raycast>().DestroyOfHit = false;
            }
            A.gameObject.SetActive(false);
            Bullets[i] = A;
        }

    }

    public void StartBullet(Vector3 V3, Quaternion R3, bool Ur_Sound,string Name)
    {
       
            Nomer = Nomer + 1;
            // Wraps the index. Example: with 3 slots, Nomer goes from 2 to 3 and then back to 0.
            if (Nomer >= Bullets.Length)
            { Nomer = 0; }
        if (!Decals)
        {
            if (Ur_Sound)

            { Bullets[Nomer].tag = "hitsound"; }

            Bullets[Nomer].name = Name;
        }

            Bullets[Nomer].position = V3;
            Bullets[Nomer].rotation = R3;
            Bullets[Nomer].gameObject.SetActive(true);
        }

    public void SetDecal(Vector3 V3, Quaternion R3,Transform OBJ)
    {

        Nomer = Nomer + 1;
        if (Nomer >= Bullets.Length)
        { Nomer = 0; }

        Bullets[Nomer].position = V3;
        Bullets[Nomer].rotation = R3;
        Bullets[Nomer].gameObject.SetActive(true);
        // Unparenting before scaling makes the 0.5 scale apply in world space; reparenting then
        // attaches the decal to the object it hit.
        Bullets[Nomer].SetParent(null);
        Bullets[Nomer].localScale = new Vector3(0.5f,0.5f,0.5f);
        Bullets[Nomer].SetParent(OBJ);


    }

    /// <summary>
    /// HIT and KILL_EFFECT differ only in the clip, index 0 or 1; CLP needs at least two clips.
    /// </summary>
    public void HIT()
    {
        AUD.PlayOneShot(CLP[0]);
        HitEffect.Play("hit");
    }

    public void KILL_EFFECT()
    {
        AUD.PlayOneShot(CLP[1]);
        HitEffect.Play("hit");
    }




    // Update is called once per frame
    void Update()
    {



    }
}

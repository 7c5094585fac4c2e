/*
 * Moves a shot forward each physics step and raycasts the short stretch around it. On a hit it
 * plays the particle system and leaves a decal on untagged surfaces. It then damages a Health, or,
 * depending on NewBotsTipe, a BOTS_II or a BOTS_Battle_Point, and finally snaps to the hit point.
 * UronSound decides whether bot results are reported to Offline_Pers or to the BOTS_II found by
 * this object's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Laser_Hit_Of_Raycast : MonoBehaviour
{
    Vector3 StartPos;
    public float Speed;
    public Transform HitPoint;
    POOLS pool;
    ParticleSystem PS;
    public string FriendsTeg;
    public bool UronSound;

    Offline_Pers Mine_Script; 
    public bool DestroyOfHit;
    public bool NewBotsTipe;
// Start is called before the first frame update
    void Start()
    {
        PS = GetComponent<ParticleSystem>();
        StartPos = transform.position;
        pool = GameObject.FindWithTag("decalpool").GetComponent<POOLS>();
        Mine_Script = FindObjectOfType<Offline_Pers>();
    }

    void FixedUpdate()
    {
        // Speed is moved per physics step, not per second, along local forward.
        transform.Translate(new Vector3(0, 0, Speed));
        // Starting one unit back with length two covers from one unit behind the shot to one unit
        // ahead.
        Ray ray = new Ray(transform.position-transform.forward, transform.forward);
        RaycastHit HIT;
        if(Physics.Raycast(ray, out HIT, 2))
        {
            PS.Play(true);
  if (HIT.transform.tag == "Untagged")
            {
                   // The offset raises the decal 0.02 and shifts it 0.02 along world -z.
                   pool.SetDecal(HIT.point - new Vector3(0, -0.02f, 0.02f), Quaternion.LookRotation(HIT.normal), HIT.transform);  
                   }
             if (HIT.transform.GetComponent<Health>())
             {
                 Health player_ohad = HIT.transform.GetComponent<Health>();
                 // Stores the shot's position in PosKiller before the 30 damage is applied.
                 player_ohad.PosKiller = transform.position;
                 player_ohad.URN(30);
       
                 
            }
           else if(NewBotsTipe == false)
          {
            // Bots tagged with FriendsTeg are skipped.
            if ((HIT.transform.GetComponent<BOTS_II>()) & (HIT.transform.tag != FriendsTeg))
            {
                BOTS_II bots = HIT.transform.GetComponent<BOTS_II>();
                // Damage lands unless both roll and roll2 are true.
                if ((bots.roll == false) || (bots.roll2 == false))
                {
                    bots.URN(30);
                    if (bots.health <= 0)
                {
                    
                    if (!UronSound)
                    {
                        // Needs a scene object with the same name as this one carrying BOTS_II.
                        BOTS_II ToCindYrada = GameObject.Find("" + transform.name).GetComponent<BOTS_II>();
                            ToCindYrada.UpRadar();
                    }
                    else
                    {
                        Mine_Script.HitOfTarhet(1);
                    }
                 }
                else
                {
                    if (UronSound)
                    {
                        Mine_Script.HitOfTarhet(0);
                            // On a non-lethal hit with UronSound, the bot's OneTarget becomes the
                            // scene's Health object.
                            bots.OneTarget = FindObjectOfType<Health>().transform;
                    }
                }
            }
        }
        
            
            }
            else
            {
                // In NewBotsTipe mode, objects tagged "clones" or "droids" call Death on a
                // BOTS_Battle_Point in the hit object or its children, with no damage amount.
                if ((HIT.transform.tag == "clones") || (HIT.transform.tag == "droids"))
                {
                    BOTS_Battle_Point Clones = HIT.transform.GetComponentInChildren<BOTS_Battle_Point>();
                    Clones.Death();
                }
            }
            // Snaps to the hit point; the shot keeps moving and casting on later steps.
            transform.position=HIT.point;
        }
    }
    /// <summary>
    /// With DestroyOfHit set, disabling the object destroys it.
    /// </summary>
    private void OnDisable() {
        if (DestroyOfHit)
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// The first pass waits one second and the second destroys the object and ends.
    /// </summary>
    public IEnumerator Del()
    {
        int T = 0;
        while (true)
        {
            if (T == 0)
            {
                T++;
                yield return new WaitForSeconds(1);
            }
            else
            {
                Destroy(this.gameObject);
                yield break;
            }
        }
    }
}

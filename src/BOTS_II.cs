/*
 * Runs a team soldier. Mine_STORONA chooses the tag, the enemy list, the bullet pool and the spawn
 * points in Start. Two endless coroutines then drive it: Shoot raycasts at OneTarget every 0.5–1.5
 * s and fires pooled bullets, and SetRunRoad refreshes the agent's destination every second.
 * LateUpdate handles melee for B2 units, turning to face close targets and death. Death starts
 * when health lands in [-50, 0], and DEAD revives the unit at a random spawn point after 5 s.
 * Targets is filled once in Start, so enemies created later are not included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BOTS_II : MonoBehaviour
{
    public bool Mine_STORONA;
    public int health = 100;
    public GameObject[] Targets;
    public GameObject[] DestroyOfDeath;
    public float TimerRadar;
    NavMeshAgent agent;
    NavMeshObstacle Obstacle;
    public Transform OneTarget;
    public float dist;
    public Animator anim;
    public GameObject Effect;
    public Transform ShootPoint;
    public GameObject DeathFires;
    public POOLS script2;
    public AudioSource AUD;
    public ParticleSystem PS;
    public bool BACK;
    public bool B2;
    public float B2_Timekill;
    public bool B2_kill;
    public bool OnDown;
    public AudioClip[] CLP;
    public AudioClip[] CLP_B2;
    public AudioClip[] DeathSounds;
    public AudioClip[] SeeTarget;
    public Transform HIT;
    public bool SEE;
    Offline_Pers go;
    public GameObject[] SpawnPoint;
    public bool testRestartPlay;
    public Transform Bullet;
    public bool roll;
    public bool roll2;
    public BoxCollider Collider;
    Rigidbody rgb;
    Mission_Manager Mission;
    public float RunSpeed;

    void Start()
    {
        Mission = FindObjectOfType<Mission_Manager>();
        rgb = GetComponent<Rigidbody>();

        go = FindObjectOfType<Offline_Pers>();

        agent = GetComponent<NavMeshAgent>();

        if (!Mine_STORONA)
        {
            transform.tag = "clones";
            Targets = GameObject.FindGameObjectsWithTag("droids");
            script2 = GameObject.FindWithTag("poolc").GetComponent<POOLS>();
           SpawnPoint = GameObject.FindGameObjectsWithTag("cspwarn");
        }
        else
        {
            transform.tag = "droids";
            Targets = GameObject.FindGameObjectsWithTag("clones");
            script2 = GameObject.FindWithTag("poold").GetComponent<POOLS>();
            SpawnPoint = GameObject.FindGameObjectsWithTag("dspwarn");
        }

        // If no enemies carry the opposing tag, Targets is empty and this index throws.
        OneTarget = Targets[Random.Range(0, Targets.Length)].transform;
        dist = Vector3.Distance(transform.position, OneTarget.position);

        StartCoroutine(Shoot());
        StartCoroutine(SetRunRoad());
    }
    void LateUpdate()
    {
        if (B2)
        {
            // B2 units build up time, and once it passes 5 s the next melee is armed.
            B2_Timekill += Time.deltaTime;

            if (B2_Timekill > 5)
            {
                B2_kill = true;
            }
        }

        if (OneTarget != null)
        {
            dist = Vector3.Distance(transform.position, OneTarget.position);
        }

        if (B2_kill)
        {
            // Beyond 1 unit the armed B2 runs toward the target. Within 1 unit it deals 30 damage
            // to a BOTS_II or Health component, then resets the timer.
            if (dist > 1)
            {
                anim.SetInteger("runtip", 1);
            }
            else if (OneTarget)
            {
                if (OneTarget.GetComponent<BOTS_II>())
                {
                    OneTarget.GetComponent<BOTS_II>().health -= 30;
                    OneTarget.GetComponent<Animator>().Play("NOD");

                }

                if (OneTarget.GetComponent<Health>())
                {
                    Health HEALTH = OneTarget.GetComponent<Health>();
                    OneTarget.GetComponent<Animator>().Play("NOD");

                    HEALTH.health -= 30;
                    HEALTH.OnDown = true;
                }

                anim.Play("RB");
                B2_Timekill = 0;
                B2_kill = false;
            }
        }

        // BACK ends when the target is lost or more than 8 units away, and SEE is cleared at the
        // same time so the sighting voice can play again.
        if (BACK & !B2_kill)
        {
            if (B2)
            {
                agent.speed = 0;
            }

            if (dist > 8 || OneTarget == null)
            {
                if (SEE) { SEE = false; }
                BACK = false;
            }
        }


        // When OneTarget is null, dist keeps its last value, so this branch can pick a replacement
        // target.
        if (dist < 10)
        {
            if (OneTarget)
            {
                transform.LookAt(new Vector3(OneTarget.position.x, transform.position.y, OneTarget.position.z));
            }
            else
            {
                OneTarget = Targets[Random.Range(0, Targets.Length)].transform;
            }
        }


        // The window [-50, 0] together with the later health = -100 makes this block run once per
        // death. A single hit that takes health from above 0 to below -50 skips it.
        if (health >= -50 & health <= 0)
        {            
            StartCoroutine(DEAD());

            if (Mission)
            {
                // The non-Mine side reports only while Mission.OnPlay is set, and the Mine side
                // always reports.
                if (!Mine_STORONA & Mission.OnPlay)
                {
                    Mission.SetCountForTeam(0);
                }
                else if (Mine_STORONA)
                {
                    Mission.SetCountForTeam(1);
                }
            }
            

            // The ray starts 0.1 above the pivot, so ground level with the feet is still found.
            Ray sinkProection = new Ray(transform.position + new Vector3(0.0f, 0.1f, 0.0f), Vector3.down);
            RaycastHit sinkHit;

            if (Physics.Raycast(sinkProection, out sinkHit, 111.0f))
            {
                // Projects the forward vector onto the ground so the body lies along the slope.
                Vector3 newForward = Vector3.ProjectOnPlane(transform.forward, sinkHit.normal);
                transform.rotation = Quaternion.LookRotation(newForward);
            }

            health = -100;
        }

        if (roll)
        {            
            // The axis is turned once by TransformDirection, so Translate works in world space.
            transform.Translate(transform.TransformDirection(new Vector3(0.03f, 0.0f, 0.0f)), Space.World);
        }
    }

    public IEnumerator SetRunRoad()
    {        
        while (true)
        {
            // Destination updates pause while dead, because DEAD disables the agent and health is
            // at or below 0.
            if (OneTarget != null & agent.enabled & health > 0)
            {                
                agent.SetDestination(OneTarget.position);
            }
           yield return new WaitForSeconds(1);
        }
    }

    public void UpRadar()
    {        
        // Picks a random enemy from the Start-time list, whether or not it is tagged "dead".
        OneTarget = Targets[Random.Range(0, Targets.Length)].transform;
        dist = Vector3.Distance(transform.position, OneTarget.position);

        if (OneTarget)
        {
            agent.SetDestination(OneTarget.position);
        }        

        if (transform.tag == "droids")
        {
            if (B2)
            {
                // The integer Random.Range excludes its upper bound, so this picks CLP_B2[0..3].
                // The other branches need CLP to hold at least 7 clips.
                AUD.PlayOneShot(CLP_B2[Random.Range(0, 4)]);
            }
            else if (health > 50)
            {
                AUD.PlayOneShot(CLP[5]);
            }
            else
            {
                AUD.PlayOneShot(CLP[6]);
            }
        }

        if (health >0 & !roll)
        {
            anim.Play("find");
        }        
    }

    public IEnumerator DEAD()
    {
        // The loop runs twice. Pass 0 plays the death sound and disables the unit, then waits 5 s.
        // Pass 1 revives it, then waits 5 s more before the coroutine ends.
        int Restart = 0;

        while (Restart <= 1)
        {
            if (Restart == 0)
            {
                if (transform.tag == "droids")
                {
                    if (B2)
                    {
                        AUD.PlayOneShot(DeathSounds[0]);
                    }
                    else
                    {
                        // Random.Range(0, 2) gives 0 or 1, and the branch below for any other tag
                        // gives 0 to 2.
                        AUD.PlayOneShot(DeathSounds[Random.Range(0, 2)]);
                    }
                }
                else if (transform.tag == "clones")
                {
                    AUD.PlayOneShot(DeathSounds[0]);
                }
                else
                {
                    AUD.PlayOneShot(DeathSounds[Random.Range(0, 3)]);
                }
                
                OneTarget = null;
                anim.SetBool("death", true);
                // The "dead" tag makes other units' raycasts and SHOOT loops stop treating this
                // body as an enemy.
                transform.tag = "dead";
                GetComponent<CapsuleCollider>().enabled = false;
                agent.enabled = false;
            }
            if (Restart == 1)
            {
                if (!Mine_STORONA)
                {
                    transform.tag = "clones";
                }
                else
                {
                    transform.tag = "droids";
                }

                UpRadar();

                anim.SetBool("death", false);
                anim.Play("find");
                GetComponent<CapsuleCollider>().enabled = true;
                agent.enabled = true;

                // Revived non-Mine units get 200 health, and Mine units get 100.
                if (!Mine_STORONA)
                {
                    health = 200;
                }
                else
                {
                    health = 100;
                }

                int PointNum = Random.Range(0, SpawnPoint.Length);
                transform.position = SpawnPoint[PointNum].transform.position;

                StopCoroutine(DEAD());
            }

            Restart++;
            yield return new WaitForSeconds(5);
        }
    }

    public void URN(int urn)
    {
        // Health is lowered directly, and LateUpdate detects death on its next run.
        health -= urn;
    }
    public void StopRoll()
    {
        roll = false;
        rgb.isKinematic = true;
    }
    /// <summary>
    /// Ends rolling after about 8 ticks of 0.1 s, makes the rigidbody kinematic again and ends.
    /// </summary>
    public IEnumerator ROLL()
    {
        int i = 0;
        while (true)
        {
            if (i == 8)
            {
                if (roll)
                {
                    roll = false;
                }

                if (roll2)
                {
                    roll2 = false;
                }

                rgb.isKinematic = true;
                yield break;
            }
            else
            {
                i++;
            }            
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void DamageSound()
    {
        // Random.Range(1, 4) picks CLP[1] to CLP[3], while CLP[0] stays the shot sound.
        AUD.PlayOneShot(CLP[Random.Range(1, 4)]);
    }

    public void DOWN_UP(int I)
    {
        // Once health is 0 or lower, both requests are ignored, so OnDown keeps its last value.
        if(health > 0 & I == 1)
        {
            OnDown = true;
        }

        if (health > 0 & I == 2)
        {
            OnDown = false;
        }
    }
    public IEnumerator Shoot()
    {
        while (true)
        {
            // While OnDown is set, the unit neither aims nor fires, but the loop keeps waiting.
            if (!OnDown)
            {
                if (OneTarget)
                {
                    // Adds up to ±0.5 units of horizontal spread and aims 1 unit above the
                    // target's pivot.
                    ShootPoint.LookAt(OneTarget.position + new Vector3(Random.Range(-0.5f, 0.5f), 1, Random.Range(-0.5f, 0.5f)));
                }
                else
                {
                    OneTarget = Targets[Random.Range(0, Targets.Length)].transform;
                }

                Ray playerRay = new Ray(ShootPoint.position, ShootPoint.forward);
                RaycastHit playerHit;

                if (Physics.Raycast(playerRay, out playerHit, 100.0f))
                {
                    HIT = playerHit.transform;
                    if (playerHit.transform.tag == "droids" || playerHit.transform.tag == "clones")
                    {
                        // On an opposing hit, the unit stops, plays the shooting animation and
                        // makes the hit BOTS_II target it back.
                        if (playerHit.transform.tag != transform.tag)
                        {                            
                            anim.SetBool("hensshoot", true);
                            agent.speed = 0;
                            anim.SetInteger("runtip", 2);
                            BOTS_II BOT = playerHit.transform.GetComponent<BOTS_II>();

                            if (playerHit.transform.GetComponent<BOTS_II>())
                            {
                                BOT.OneTarget = transform;
                            }

                            if (script2)
                            {
                                script2.StartBullet(ShootPoint.position, ShootPoint.rotation, false, transform.name);
                            }
                                                        
                            AUD.PlayOneShot(CLP[0]);
                            PS.Play();
                            // Droids call out only on the first sighting. SEE is reset only in
                            // LateUpdate's BACK branch.
                            if (!SEE & transform.tag == "droids")
                            {
                                if (!B2)
                                {
                                    AUD.PlayOneShot(SeeTarget[Random.Range(0, 6)]);
                                }
                                else
                                {
                                    AUD.PlayOneShot(SeeTarget[Random.Range(0, 4)]);
                                }

                                SEE = true;
                            }

                            TimerRadar = 0;
                        }
                    }
                    else
                    {
                        // Hitting anything that is not a soldier restores RunSpeed and the running
                        // animation. A ray that hits nothing changes nothing.
                        agent.speed = RunSpeed;
                        anim.SetBool("hensshoot", false);
                        anim.SetInteger("runtip", 0);
                        TimerRadar = 0;
                    }
                }
            }
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
    }

}

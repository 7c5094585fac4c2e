/*
 * Controls one unit's body (Parrent) as it moves and fights. UpdateInfo points the NavMeshAgent at
 * Target every 2 s. When an opposing unit enters the trigger, it is stored as BadBoy and recorded
 * in the commander's Targets. Each frame, Update aims a raycast at BadBoy, and an opposing-tagged
 * hit becomes Target and starts the SHOOT coroutine. While Shoot is set, the body faces Target and
 * backs off when it gets too close. Start picks the bullet pool from Parrent's tag.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class BOTS_Battle_Point : MonoBehaviour
{
    public Transform Parrent;
    public Transform MainTarget;
    public Transform Target;
    public NavMeshAgent nav;
    public bool Shoot;
    public ParticleSystem PS;
    public Transform BadBoy;
    public Transform ShootPoint;
    public Transform Hit;
    public int Health = 100;
    public POOLS script2;
    public CommanderOfTeam Commander;
    Coroutine shooting;

    void Start()
    {
        StartCoroutine(UpdateInfo());

        if (Parrent.tag == "clones")
        {
            script2 = GameObject.FindWithTag("poolc").GetComponent<POOLS>();
        }
        else
        {
            script2 = GameObject.FindWithTag("poold").GetComponent<POOLS>();
        }
    }

    void Update()
    {
        if (Shoot)
        {
            Parrent.LookAt(new Vector3(Target.position.x, Parrent.position.y, Target.position.z));

            float dist = Vector3.Distance(Parrent.position, Target.position);
            // With stoppingDistance 10, the body backs off whenever it is nearer than 7, moving
            // 0.2 units along its local -z axis each frame.
            if (dist < nav.stoppingDistance - 3)
            {
                Parrent.Translate(0, 0, -0.2f);
            }
        }

        // Only scans while not already shooting, so a running SHOOT is never started twice from
        // here.
        if (!Shoot & BadBoy != null)
        {
            ShootPoint.LookAt(BadBoy.position);

            Ray playerRay = new Ray(ShootPoint.position, ShootPoint.forward);
            RaycastHit playerHit;

            if (Physics.Raycast(playerRay, out playerHit, 1000.0f))
            {
                if (Parrent.tag == "clones")
                {
                    Debug.DrawLine(ShootPoint.position, playerHit.point, Color.blue);
                }
                else
                {
                    Debug.DrawLine(ShootPoint.position, playerHit.point, Color.red);
                }

                Hit = playerHit.transform;

                if (playerHit.transform.tag == "clones" || playerHit.transform.tag == "droids")
                {
                    if (Parrent.tag != playerHit.transform.tag)
                    {
                        Target = playerHit.transform;
                        Shoot = true;
                        // The handle is kept so BackOnMineTarget can stop this coroutine.
                        shooting = StartCoroutine(SHOOT());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fires one pooled bullet every 0.7 s until Target has no BOTS_Battle_Point below it or is
    /// tagged "dead"; BadBoy is cleared and Shoot ended on exit so Update can pick a new enemy.
    /// </summary>
    public IEnumerator SHOOT()
    {
        // The component result converts to bool through Unity's object-to-bool rule, which is
        // false when it is missing or destroyed.
        while (Target.GetComponentInChildren<BOTS_Battle_Point>() & Target.tag != "dead")
        {
            // A dead BadBoy is dropped; the loop keeps running on Target.
            if (BadBoy != null && BadBoy.tag == "dead")
            {
                BadBoy = null;
            }
            else
            {
                script2.StartBullet(ShootPoint.position, ShootPoint.rotation, false, transform.name);
            }
            yield return new WaitForSeconds(0.7f);
        }

        BadBoy = null;
        Shoot = false;
    }
    public void BackOnMineTarget()
    {
        Target = MainTarget;
        Shoot = false;
        if (shooting != null) StopCoroutine(shooting);
    }
    public void Death()
    {
        // Starting from 100, health drops to 70, 40, 10 and then -20, so the fifth call is the one
        // that kills the unit.
        if (Health > 0)
        {
            Health -= 30;
        }
        else
        {
            Parrent.tag = "dead";
            // The agent is removed and the rigidbody made non-kinematic, so physics takes over and
            // the -40 push knocks the body backwards.
            Destroy(nav);
            Rigidbody Rg = Parrent.GetComponent<Rigidbody>();
            Rg.isKinematic = false;
            Rg.AddForce(Parrent.forward * -40);
            // Destroying this component ends Update and the coroutines it started.
            Destroy(this);
        }
    }
    public IEnumerator UpdateInfo()
    {
        while (true)
        {
            nav.SetDestination(Target.position);
            yield return new WaitForSeconds(2);
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "clones" || col.tag == "droids")
        {
            if (col.tag != Parrent.tag)
            {
                BadBoy = col.transform;
                for (int i = 0; i < Commander.Targets.Length; i++)
                {
                    // Writes BadBoy into the first slot that is empty or holds a target not tagged
                    // "dead".
                    if (Commander.Targets[i] == null || Commander.Targets[i].tag != "dead")
                    {
                        Commander.Targets[i] = BadBoy;
                        // Setting i to the array length ends the loop after the first write.
                        i = Commander.Targets.Length;
                    }
                }
            }
        }
    }
}

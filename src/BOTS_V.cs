/*
 * Drives a bot that runs to a cover point, picks a droid to fight and fires bursts at it. Update
 * steers the NavMeshAgent to RunTarget every frame. When GoOnUkritie is set and the bot arrives,
 * it picks a target and starts ShootGO, which calls OnShoot every six seconds to choose an attack
 * animation. Shoot fires an 11-shot burst through POOLS and clears OpenFire at the end. Update
 * keeps the bot facing ShootTarget while OpenFire is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BOTS_V : MonoBehaviour
{
    public bool GoOnTarget = true;
    private NavMeshAgent Agent;
    public Transform RunTarget;
    public bool GoOnUkritie;
    public float dist;
    private POOLS Pool;
    private Animator Anim;
    public Transform ShootPoint;
    public Transform ShootTarget;
    public ukritiya FRONT;
    public bool OpenFire;

    void Start()
    {
        // The cover, pool and run target are found by type or tag at start, so each must exist in
        // the scene; a missing tag makes the GetComponent or transform access throw.
        FRONT = FindObjectOfType<ukritiya>();
        Pool = GameObject.FindWithTag("poolc").GetComponent<POOLS>();
        Anim = GetComponent<Animator>();
        Agent = GetComponent<NavMeshAgent>();
        RunTarget = GameObject.FindWithTag("front1").transform;
    }
    void Update()
    {
        if (Agent.enabled)
        {
            Agent.SetDestination(RunTarget.position);
        }
        if (GoOnUkritie)
        {
            dist = Vector3.Distance(this.transform.position, RunTarget.position);
            // Within one unit of the cover point, a random slot of FRONT.Droids may be null. In
            // that case ShootTarget keeps its old value, and if that is still null the pick
            // repeats next frame.
            if (dist < 1f)
            {
                Anim.SetBool("ukr", true);
                int i = Random.Range(0, FRONT.Droids.Length);
                if (FRONT.Droids[i] != null)
                {
                    ShootTarget = FRONT.Droids[i];
                }
                if (ShootTarget != null)
                {
                    StartCoroutine(ShootGO());
                    // Clearing GoOnUkritie makes this arrival block run once, so only one ShootGO
                    // loop is started.
                    GoOnUkritie = false;
                }
            }
        }
        if (ShootTarget != null & OpenFire)
        {
            this.transform.LookAt(ShootTarget.position);
        }
    }

    public void SitDown()
    {
        StartCoroutine(EndShake());
    }
    public IEnumerator EndShake()
    {
        float t = 0;
        while (t < 2f)
        {
            this.transform.position = Vector3.Slerp(this.transform.position, RunTarget.position, Time.deltaTime / 5);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, RunTarget.rotation, Time.deltaTime * 5);
            t += Time.deltaTime;
            yield return null;
        }
    }

    public void OnShoot()
    {
        Anim.SetLayerWeight(1, 1f);
        // The attack value comes from the cover point's name. For "4", Random.Range with ints
        // gives 1 or 2, and for "5" it gives 1 to 3. Any other name leaves the value unchanged.
        if (RunTarget.name == "1")
        { Anim.SetInteger("attack", 1); }
        else if (RunTarget.name == "2")
        { Anim.SetInteger("attack", 2); }
        else if (RunTarget.name == "3")
        { Anim.SetInteger("attack", 3); }
        else if (RunTarget.name == "4")
        { Anim.SetInteger("attack", Random.Range(1, 3)); }
        else if (RunTarget.name == "5")
        { Anim.SetInteger("attack", Random.Range(1, 4)); }
    }

    public void WheryShoot()
    {
        StartCoroutine(Shoot());
    }
    public IEnumerator Shoot()
    {
        int shots = 0;
        // Fires at most 11 shots, waiting 0.2 to 0.5 s between them. After the eleventh, shots is
        // 11, so the animation and OpenFire are reset before the loop exits.
        while (shots < 11)
        {
            OpenFire = true;
            ShootPoint.LookAt(ShootTarget.position);
            Ray ray = new Ray(ShootPoint.position, ShootPoint.forward);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                Transform h = hit.transform;
                if (h.tag == "droids")
                {
                    Anim.SetLayerWeight(1, 1f);
                    Pool.StartBullet(ShootPoint.position, ShootPoint.rotation, false, transform.name);
                }
                else
                {
                    Anim.SetLayerWeight(1, 0f);
                    // When the ray hits something other than a droid, this retargets to the last
                    // non-null entry in FRONT.Droids, because each later match overwrites
                    // ShootTarget.
                    for(int i = 0; i < FRONT.Droids.Length; i++)
                    {
                        if (FRONT.Droids[i] == null) continue;
                        ShootTarget = FRONT.Droids[i];
                    }
                }
            }
            shots++;
            if (shots > 10)
            {
                Anim.SetInteger("attack", 0);
                Anim.SetLayerWeight(1, 0f);
                OpenFire = false;
            }
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
        }
    }
    public IEnumerator ShootGO()
    {
        while (true)
        {
            OnShoot();
            yield return new WaitForSeconds(6f);
        }
    }
}

/*
 * Once script.PlayTimer is set, walks the agent to Target. Within 0.5 units it parents itself to
 * LAAT, stops the agent and adds one to script.ClonesIsReady, guarded by ready so it counts once.
 * After that it only turns toward Target's rotation.
 */
using UnityEngine;
using UnityEngine.AI;

public class KatSceneBot : MonoBehaviour
{
    public Animator anim;
    public MatchMaker script;
    public int StartIdle;
    NavMeshAgent agent;
    public Transform Target;
    public bool ready;
    public Transform LAAT;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (script.PlayTimer & !ready)
        {
            agent.SetDestination(Target.position);
            anim.SetInteger("idle", StartIdle);
            float distans = Vector3.Distance(transform.position, Target.position);
            if (distans < 0.5f)
            {
                anim.SetInteger("idle", 2);
                transform.SetParent(LAAT);
                agent.enabled = false;
                script.ClonesIsReady++;
                ready = true;
            }
        }
       if (ready)
        {
            // Slerp by deltaTime * 3 each frame closes part of the gap, approaching Target's
            // rotation gradually.
            transform.rotation = Quaternion.Slerp(transform.rotation, Target.rotation, Time.deltaTime * 3f);
        }

    }
}

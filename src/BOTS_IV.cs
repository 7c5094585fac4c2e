/*
 * Pushes this object's NavMeshAgent one unit along world +Z every frame, so its speed follows the
 * frame rate.
 */
using UnityEngine;
using UnityEngine.AI;

public class BOTS_IV : MonoBehaviour
{
    private NavMeshAgent AGENT;

    void Start()
    {
        AGENT = GetComponent<NavMeshAgent>();
    }
    void Update()
    {
        AGENT.Move(new Vector3( 0, 0, 1 ));
    }
}

using UnityEngine;
using UnityEngine.AI;

public class BOTS_III_Two : MonoBehaviour
{
    public NavMeshAgent NAV;
    public Transform Target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Repaths every frame; Target must not be null.
        NAV.SetDestination(Target.position);
    }
}

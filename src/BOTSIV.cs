using UnityEngine;
using UnityEngine.AI;
public class BOTSIV : MonoBehaviour
{
    NavMeshAgent AGENT;
    // Start is called before the first frame update
    void Start()
    {
        // Without a NavMeshAgent on this object AGENT is null and Update throws.
        AGENT = GetComponent<NavMeshAgent>();        
    }

    // Update is called once per frame
    void Update()
    {
        AGENT.SetDestination(transform.position + transform.forward);
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "ukritie")
        {
            
        }
    }
}

using UnityEngine;
using UnityEngine.AI;

public class AT_TE_Cutscene : MonoBehaviour
{
    public NavMeshAgent Agent;
    private float StartSpeed;
    public Transform Target;
    // Start is called before the first frame update
    void Start()
    {
        Agent.SetDestination(Target.position);
        // The speed is cached once here, so StopGo(1) restores it after StopGo(0).
        StartSpeed = Agent.speed;
        
        

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StopGo(int SG)
    {
        // Speed 0 pauses the agent without clearing its path; values other than 0 and 1 are
        // ignored.
        if(SG == 0) Agent.speed = 0f;
        else if (SG == 1) Agent.speed = StartSpeed;
    }


}

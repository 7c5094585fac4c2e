/*
 * Moves a squad forward and keeps each bot's NavMeshAgent heading for the matching slot in
 * StartStayTargets. When the squad touches another squad's collider, it stops and turns on Fire.
 */
using UnityEngine;
using UnityEngine.AI;
public class BotsOtriad : MonoBehaviour
{
    private CollectiveBots[] AllBots;
    private NavMeshAgent[] AGENT;
    public Transform[] StartStayTargets;
    public bool GO;
    public GameObject Fire;

    void Start()
    {
        GO = true;
        AllBots = GetComponentsInChildren<CollectiveBots>();
        AGENT = GetComponentsInChildren<NavMeshAgent>();
        for (int i = 0; i < AllBots.Length; i++)
        {
            AllBots[i].OtriadNomer = i;
            // Detaching each bot lets the squad translate without carrying the bots along; only
            // their agents chase the moving targets.
            AllBots[i].transform.SetParent(null);
        }
        for (int i = 0; i < AGENT.Length; i++)
        {
            AGENT[i].speed = Random.Range(2, 3);
        }
    }
    void LateUpdate()
    {
        // Moves 0.05 units per frame, which is 3 units per second at 60 fps.
        if (GO)
            transform.Translate(0, 0, 0.05f);
        for (int i = 0; i < AllBots.Length; i++)
        {
            // Indexes AGENT and StartStayTargets by bot index, so both need at least as many
            // entries as AllBots.
            AGENT[i].SetDestination(StartStayTargets[i].position);
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.GetComponent<BotsOtriad>())
        {
            GO = false;
            Fire.SetActive(true);
        }
    }
}

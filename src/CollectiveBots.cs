using UnityEngine;

/// <summary>
/// A squad member: BotsOtriad numbers it with its slot in the squad.
/// </summary>
public class CollectiveBots : MonoBehaviour
{
    public int OtriadNomer;
}

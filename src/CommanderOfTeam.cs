using UnityEngine;

/// <summary>
/// A team's commander: its battle points write the enemies they meet into Targets.
/// </summary>
public class CommanderOfTeam : MonoBehaviour
{
    public Transform[] Targets;
}

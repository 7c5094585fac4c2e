using UnityEngine;

/// <summary>
/// The networked player's sword: LazerKick deals the strike's damage to the first bot or player
/// within reach in front of KickPoint, as Jadi_Controller's strike reaches 3 units.
/// </summary>
public class example : MonoBehaviour
{
    public Transform KickPoint;
    public float Distance = 3f;

    public void LazerKick(int damage)
    {
        RaycastHit hit;
        if (Physics.Raycast(KickPoint.position, KickPoint.forward, out hit, Distance))
        {
            BOTS_II bot = hit.transform.GetComponent<BOTS_II>();
            if (bot)
                bot.URN(damage);
            Health_MULTIPLAYER player = hit.transform.GetComponent<Health_MULTIPLAYER>();
            if (player)
                player.URN(damage);
        }
    }
}

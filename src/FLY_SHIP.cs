using UnityEngine;

/// <summary>
/// The ship: ShipShoot opens its fire with OpenHends while the fire button is held.
/// </summary>
public class FLY_SHIP : MonoBehaviour
{
    public bool OpenHends;
}

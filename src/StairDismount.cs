using UnityEngine;

/// <summary>
/// The training target the sword strikes: DEY drops it as a ragdoll, its animator off and its
/// bodies free, pushed back with the strike's force.
/// </summary>
public class StairDismount : MonoBehaviour
{
    public Animator anim;

    public void DEY(int force)
    {
        anim.enabled = false;
        foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = false;
            body.AddForce(-transform.forward * force, ForceMode.Impulse);
        }
    }
}

/*
 * Each frame turns this object a 2·deltaTime fraction of the way toward Target's rotation, so it
 * trails smoothly behind.
 */
using UnityEngine;

public class Camera_Pivot : MonoBehaviour
{
    public Transform Target;
    void Start()
    {
    }
    void Update()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, Target.rotation, 2 * Time.deltaTime);
    }
}

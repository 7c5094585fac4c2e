/*
 * Entering a trigger tagged REF disables the stored MirrorReflection and enables the one on that
 * collider instead.
 */
using UnityEngine;

public class ReflectionSet : MonoBehaviour
{

    public MirrorReflection refl;
    public string NAME;
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "REF")
        {
            refl.enabled = false;
            refl = col.GetComponent<MirrorReflection>();
            refl.enabled = true;
        }
    }


}

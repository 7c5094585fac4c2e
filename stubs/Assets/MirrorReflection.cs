// Stand-in for a third-party reflection renderer script (not the original): a behaviour that
// ReflectionSet switches on and off; it renders nothing here.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}

/*
 * Drives both hands toward IK target positions at weight ikweigh on every IK pass. Entering a
 * trigger tagged "ruchka" makes that object the left-hand target, and leaving such a trigger
 * switches the target to targetnormal.
 */
using UnityEngine;

public class IK : MonoBehaviour
{
    private Animator Anim;
    public Transform targetOnehand;
    public Transform targetTwohand;
    public Transform targetnormal;
    public float ikweigh = 1;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();    
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Unity calls this only when IK Pass is enabled on the animator layer; only positions are set,
    /// so hand rotations come from the animation.
    /// </summary>
    private void OnAnimatorIK()
    {
        Anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, ikweigh);
        Anim.SetIKPositionWeight(AvatarIKGoal.RightHand, ikweigh);
        Anim.SetIKPosition(AvatarIKGoal.LeftHand, targetOnehand.position);
        Anim.SetIKPosition(AvatarIKGoal.RightHand, targetTwohand.position);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ruchka")
        {
            targetOnehand = other.transform;
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "ruchka")
        {
            targetOnehand = targetnormal;
        }
    }
}

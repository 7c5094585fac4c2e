using UnityEngine;

public class LUK : MonoBehaviour
{
    public Transform Target;
    public Transform Center;
    public float Up;
    public Rigidbody Bullet;
    public float Force;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Aim and midpoint are recomputed each frame so they follow a moving target.
        transform.LookAt(Target.position);
        float All = Vector3.Distance(transform.position, Target.position);
        // Center sits halfway to the target on local z and Up high on local y, e.g. a distance of
        // 20 puts it at z 10.
        Center.localPosition = new Vector3(0, Up, All / 2);
    }

    public void Shoot()
    {
        Bullet.transform.localPosition = Vector3.zero;
        // Clearing velocity keeps the previous flight from adding to the new force.
        Bullet.velocity = Vector3.zero;
        Bullet.AddForce((Center.position - Bullet.transform.position) * Force);
    }
}

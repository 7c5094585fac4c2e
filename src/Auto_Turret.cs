using UnityEngine;

public class Auto_Turret : MonoBehaviour
{
    public Transform Target;
    public GameObject Bullet;
    public  Transform ShootPoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The turret's own height replaces the target's, so it turns only about the vertical axis.
        transform.LookAt(new Vector3(Target.position.x, transform.position.y, Target.position.z));

    }
    public void Shoot()
    {
        // Up to 0.2 height jitter tilts the turret and gives shots spread; Update levels it again
        // next frame.
        transform.LookAt(new Vector3(Target.position.x, transform.position.y+Random.Range(-0.2f, 0.2f), Target.position.z));
        Instantiate(Bullet, ShootPoint.position, transform.rotation);
    }
}

using UnityEngine;

public class RaycastTest : MonoBehaviour
{
    public Transform Hit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Hit);
        // Built after LookAt so transform.forward already points at Hit, making the ray aim at the
        // target this frame.
        Ray RayStrike = new Ray(transform.position, transform.forward);
        // Hits beyond 1000 units are ignored and draw nothing.
        if(Physics.Raycast(RayStrike, out RaycastHit hit, 1000f))
        {
            Debug.DrawLine(transform.position, hit.point, Color.white);
        }
    }
}

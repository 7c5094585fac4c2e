/*
 * Each physics step casts two units forward and, on an untagged surface, moves line_Of_Lightsiber
 * to the hit point.
 */
using UnityEngine;

public class LightSiber_Trail : MonoBehaviour
{
    public Transform line_Of_Lightsiber;
    bool hit_Check;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {  
        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit HIT;
        if(Physics.Raycast(ray, out HIT, 2))
        {

            if(HIT.transform.tag == "Untagged")
            {

            // The lift is the hit normal's z plus 0.1, so it varies with surface orientation; e.g.
            // a normal of (0,0,1) lifts it by 1.1.
            line_Of_Lightsiber.transform.position = HIT.point + new Vector3(0, HIT.normal.z+0.1f, 0);
                if(!hit_Check)
                {

                }
              
            }
            else {    
                    hit_Check = false;
                }
        }
    }
}

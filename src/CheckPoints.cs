using UnityEngine;

public class CheckPoints : MonoBehaviour
{

    public Transform[] NextPosOfPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerExit(Collider col)
    {
        // Only colliders tagged "transport" count.
        if(col.tag == "transport")
        {
            // The exiting transform is written into every empty slot up to the first filled one.
            // If slot 0 is already set, nothing changes.
            for (int i = 0; i < NextPosOfPoint.Length; i++)
            {
                if (NextPosOfPoint[i] == null) 
                { 
                    NextPosOfPoint[i] = col.transform;
                }
                else
                {
                    // Ends the loop at the first filled slot.
                    i = NextPosOfPoint.Length;
                }
            }
        }
    }

}

using UnityEngine;

public class Planes_Rotate : MonoBehaviour
{
    public Transform[] Planes;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        for (int i = 0; i < Planes.Length; i++)
        {
            // Rotates by 0.3 degrees a frame, so the speed follows the frame rate.
            Planes[i].Rotate(new Vector3(0, 0.3f, 0));
        }

    }
}

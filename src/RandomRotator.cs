using System;
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    [SerializeField]
    private float tumble;

    // Start is called before the first frame update
    void Start()
    {  
        // Applied once. The spin has a random axis and a magnitude up to tumble, because
        // insideUnitSphere has length at most 1.
        GetComponent<Rigidbody>().angularVelocity = UnityEngine.Random.insideUnitSphere * tumble;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class RendetSettings : MonoBehaviour {

    Image MR;

    public float LocalSize;

	// Use this for initialization
	void Start () {
        MR = GetComponent<Image>();
        // Set only once, so later changes to LocalSize are not applied.
        MR.material.SetFloat("_size", LocalSize);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

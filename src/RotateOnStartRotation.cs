using UnityEngine;

public partial class RotateOnStartRotation : MonoBehaviour {
	Quaternion startRotationForAll;

	public GameObject[] ShadowObjects;
	// Use this for initialization
	void Start () {
		// The rotation is taken once at start, so shadows found then keep that rotation each frame
		// after animation has run.
		startRotationForAll = transform.rotation;
		// Only objects tagged "shadow" present at Start are held.
		ShadowObjects = GameObject.FindGameObjectsWithTag("shadow");
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		for (int i = 0; i< ShadowObjects.Length; i++)
		{
			ShadowObjects[i].transform.rotation = startRotationForAll;
		}
		

	}
}

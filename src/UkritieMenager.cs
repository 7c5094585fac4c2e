using UnityEngine;

public class UkritieMenager : MonoBehaviour {

	public Transform[] All_UKRITIYA;

	public Transform MainFront;

	// Use this for initialization
	void Start () {
		// Throws if All_UKRITIYA is empty.
		MainFront = All_UKRITIYA[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

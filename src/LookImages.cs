/*
 * Each frame turns every object tagged "loock", gathered at Start or through UPDATE_Targets, to
 * face Cam.
 */
using UnityEngine;

public class LookImages : MonoBehaviour {

	public GameObject[] targets;
	public Transform Cam;
	
	void Start () {
		UPDATE_Targets ();
	}
	
	void Update () {
		for (int i = 0; i < targets.Length; i++)
		targets [i].transform.LookAt (Cam);
	}
	
	public void UPDATE_Targets(){
		targets = GameObject.FindGameObjectsWithTag ("loock");
	}
}

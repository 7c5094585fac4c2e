/*
 * Keeps a HUD marker, spawned under HUD at Start, floating on screen just above Target. The marker
 * is hidden when Target lies more than 90 degrees off this object's facing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MARCERS : MonoBehaviour {

	public GameObject HUD, Marker, Target;
	public Camera Cam;
	GameObject wp;
	public Transform ukaz;
	public float Check;

	// Use this for initialization
	void Start () {
		wp = Instantiate (Marker);
		wp.GetComponent<RectTransform>().SetParent(HUD.transform);
		wp.GetComponent<RawImage>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		ukaz.LookAt (Target.transform.position);

		// ukaz has just been aimed at Target, so this angle compares that aim with this object's
		// own rotation.
		Check = Quaternion.Angle (ukaz.rotation, transform.rotation);
		if (Check > 90) {
				wp.GetComponent<RawImage>().enabled = false;
			}
			else {
				wp.GetComponent<RawImage>().enabled = true;	
				wp.GetComponent<RectTransform>().position = Cam.WorldToScreenPoint (
				new Vector3 (Target.transform.position.x,Target.transform.position.y + Target.transform.lossyScale.y,Target.transform.position.z));
			}
    }
}

using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{

   
	public Text timerText;
  

	public float one;
    float two;

    // Use this for initialization
    void Start () {

        // Start removes 60 from the inspector value.
        one -= 60;
	}
	
	// Update is called once per frame
	void Update () {

        one -= Time.deltaTime;

        // Ceil rounds minutes up: 125 seconds shows 3, and 59.5 shows 1.
        string Minut = (Mathf.Ceil(one / 60f)+0).ToString();
        // Seconds are rounded, not floored, and have no leading zero; 125 seconds shows "5", and
        // 59.6 shows "60".
        string Seconda = (one % 60).ToString("f0");
        timerText.text = Minut + ":" + Seconda;
	}
}

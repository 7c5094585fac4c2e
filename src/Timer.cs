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

        // Whole minutes and seconds: 125 seconds shows 2:05.
        string Minut = Mathf.Floor(one / 60f).ToString();
        string Seconda = Mathf.Floor(one % 60).ToString("00");
        timerText.text = Minut + ":" + Seconda;
	}
}

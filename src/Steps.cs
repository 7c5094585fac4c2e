/*
 * Plays a random footstep clip from CLP through AUD when Step is called with 1 or 2.
 */
using UnityEngine;

public class Steps : MonoBehaviour {

    public bool one, two;

    public AudioSource AUD;

    public AudioClip[] CLP;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The flags let each foot play only after the other foot has played: calls of 1, 1, 2 play
    /// twice. Values other than 1 and 2 do nothing.
    /// </summary>
    public void Step(int i)
    {
        if (i == 1 & !one)
        {
            AUD.PlayOneShot(CLP[Random.Range(0, CLP.Length)]);
            two = false;
            one = true;
            
        }

        if (i == 2 & !two)
        {
            AUD.PlayOneShot(CLP[Random.Range(0, CLP.Length)]);
            one = false;
            two = true;
        }
    }

}

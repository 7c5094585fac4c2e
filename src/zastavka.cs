/*
 * Plays a splash colour sequence on two UI images. img1 fills over about one second, then img2
 * fills. Each time img2 is full, img1 takes its colour and img2 restarts in col1 to col5 in turn.
 * When id reaches 6, img1 turns col6, img2 drains and the Animator is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class zastavka : MonoBehaviour {

    public Image img1;
    public Image img2;
    public Color col1;
    public Color col2;
    public Color col3;
    public Color col4;
    public Color col5;
    public Color col6;
    public int id;
    public Animator anim;

	// Use this for initialization
	void Start () {
		
	} 
	
	// Update is called once per frame
	void Update () {
        if(img1.fillAmount < 1f)
        {
            img1.fillAmount += Time.deltaTime;
        }

        // The exact comparisons work because Image clamps fillAmount to 0..1, so filling stops on
        // exactly 1.
        if(img1.fillAmount == 1f)
        {
            if(id < 6)
            {
                img2.fillAmount += Time.deltaTime;
            }
            else
            {
                img2.fillAmount -= Time.deltaTime;
            }
        }

        if (img2.fillAmount == 1f)
        {
            img1.color = img2.color;
            id++;
            if (id == 1)
            {
                img2.fillAmount = 0;
                img2.color = col1;
            }
            if (id == 2)
            {
                img2.fillAmount = 0;
                img2.color = col2;
            }
            if (id == 3)
            {
                img2.fillAmount = 0;
                img2.color = col3;
            }
            if (id == 4)
            {
                img2.fillAmount = 0;
                img2.color = col4;
            }
            if (id == 5)
            {
                img2.fillAmount = 0;
                img2.color = col5;
            }
            if (id == 6)
            {
                img1.color = col6;
                anim.enabled = true;
            }
        }
    }

    /// <summary>
    /// Loads the scene at build index 1.
    /// </summary>
    public void GoMenu()
    {
        Application.LoadLevel(1);
    }
}

/*
 * Runs a scripted scene. GO(0) plays a sound and lets Update grow a line, then starts the droid
 * animation and particles. GO(2) and GO(4) only play sounds.
 */
using UnityEngine;

public class CatScena_ONE : MonoBehaviour
{
    public LineRenderer rend;
    public bool go;
    public int go_ID;
    public float chislo;
    public Animator animDroids;
    public ParticleSystem PS;
    public ParticleSystem PS2;
    public AudioSource AUD;
    public AudioClip CLP;
    public AudioClip CLP2;
    public AudioClip CLP3;

    void Start()
    {
        
    }

    void Update()
    {
        if(go && go_ID == 0)
        {
            PS2.Play(true);
            // Needs go_ID 0. The line's end grows 5 units per second up to 15, which takes about 3
            // s. Past 10, about 2 s in, the droid animation and particles restart every frame.
            if (chislo * 5 < 15) 
            {
                chislo += Time.deltaTime;
                rend.SetPosition(1, new Vector3(chislo * 5, 0, 0));
            }
            if(chislo * 5 > 10)
            {
                animDroids.Play("go");
                PS.Play(true);
            }
        }
    }

    public void GO(int G)
    {
        if (G == 2)
        {
            AUD.PlayOneShot(CLP);
        }
        if (G == 4)
        {
            AUD.PlayOneShot(CLP2);
        }
        if (G == 0)
        {
            go = true;
            AUD.PlayOneShot(CLP3);
        }
    }
}

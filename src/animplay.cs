using UnityEngine;

public class animplay : MonoBehaviour
{
    public bool isPlaying;
    public Animation anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Keys are read in Update so no key state is missed between physics steps. FixedUpdate
        // uses the latest flag.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {
            isPlaying = true;
        }
        else
        {
            isPlaying = false;
        }
    }

    private void FixedUpdate()
    {
        if (isPlaying)
        {
            anim.Play("legoman_Run");
        }
        else
        {
            anim.Play("legoman_Idle");
        }
    }
}

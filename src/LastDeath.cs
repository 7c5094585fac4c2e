/*
 * After AddLastTime sets dead, Update adds each frame's time to LH, so LH holds seconds since that
 * call.
 */
using UnityEngine;

public class LastDeath : MonoBehaviour
{
    BOTS_II script;
    public Animator anim;
    public float LH;
    public bool dead;
    void Start(){
        anim = GetComponent<Animator>();
        script = GetComponent<BOTS_II>();
    }
    void Update()
    {
    
        if (dead)
        {   
            LH += Time.deltaTime;
            if (LH > 15)
            {
            }
        }
    }
    public void AddLastTime()
    {
        dead = true;
    }
}

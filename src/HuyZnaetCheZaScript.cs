/*
 * Each animat1 call flips boo and plays animator state "1" when boo was false, otherwise "2".
 */
using UnityEngine;

public class HuyZnaetCheZaScript : MonoBehaviour
{
    public Animator anim;
    public bool boo;

    public void animat1() {
        if (boo == false)
        {
            boo = true;
            anim.Play("1");
        }
        else
        {
            boo = false;
            anim.Play("2");
        }   
    }
}

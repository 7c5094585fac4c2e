/*
 * Enables the Animator on request and loads scenes by build index.
 */
using UnityEngine;

public class zastavka_Load : MonoBehaviour {

    public Animator Video;

    public void Video_Play()
    {
        Video.enabled = true;
    }

    public void load(int ID)
    {
        Application.LoadLevel(ID);
    }
}

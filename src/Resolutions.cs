/*
 * Sets the rendering resolution from a Dropdown on the same object, mapping its selected index to
 * one of seven fixed sizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resolutions : MonoBehaviour


{
    public Resolution[] resolutions;
    Dropdown DrDo;

    void Start()
    {

        DrDo = GetComponent<Dropdown>();
    }


 
    /// <summary>
    /// Start must have cached the Dropdown before this runs. Index 0 gives 480x320 and index 6
    /// gives 3840x2160; any other index changes nothing. SetRenderingResolution changes only the
    /// render size, not the window or display mode.
    /// </summary>
    public void SetResolution()
    {

        if (DrDo.value == 0) // 480x320
        {
            Display.main.SetRenderingResolution(480, 320);

        }// 480x320


        if (DrDo.value == 1) // 800x480
        {
            Display.main.SetRenderingResolution(800, 480);


        }// 800x480

        if (DrDo.value == 2)// 1024x600
        {
            Display.main.SetRenderingResolution(1024, 600);

        }// 1024x600

        if (DrDo.value == 3)// 1280x800

        {

            Display.main.SetRenderingResolution(1280, 800);

        }// 1280x800

        if (DrDo.value == 4)// 1920x1080
        {
            Display.main.SetRenderingResolution(1920, 1080);


        }// 1920x1080


        if (DrDo.value == 5)// 2160x1080
        {
            Display.main.SetRenderingResolution(2160, 1080);

        }// 2160x1080


        if (DrDo.value == 6)// 3840x2160
        {
            Display.main.SetRenderingResolution(3840, 2160);

        }// 3840x2160

    }
}

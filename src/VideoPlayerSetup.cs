/*
 * Checks the attached VideoPlayer each LateUpdate and prints whether its current frame is still
 * below its frame count.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoPlayerSetup : MonoBehaviour
{

    VideoPlayer VP;

    // Use this for initialization
    void Start()
    {

        VP = GetComponent<VideoPlayer>();
    }

    void LateUpdate ()
    {
        double frameCounter = VP.frame;
        double videoLenght = VP.frameCount;

        // Once the frame reaches frameCount, "VIDEO IS OVER" prints on every frame after that, not
        // just once.
        if(frameCounter < videoLenght)
        {
            print("VIDEO IS PLAYING");
        }
        else
        {
            print("VIDEO IS OVER");

            CancelInvoke("checkOver");
        }
    }
}

/*
 * Animates a renderer's main texture offset in an 11-frame cycle: INT grows by 0.2 per frame and
 * is used as the vertical offset while Y counts from 0 to 10, with X marking the second half of
 * the cycle. After that, INT, X and Y reset and the offset is set to (0, 0.8).
 */
using UnityEngine;

public class LiveMatrica : MonoBehaviour {

    public Renderer rend;
    public float INT;
    public int Y;
    public int X;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        INT += 0.2F;
        if (Y <= 4 & X == 0)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0F, INT));
            Y++;
        }
        else if (Y == 5 & X == 0)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(5, 0.3333F));
            X = 1;
        }

        if (Y <= 9 & X == 1)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0F, INT));
            Y++;
        }
        else if (Y == 10 & X == 1) {
            INT = 0;
            rend.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
            X = 0;
            Y = 0;
        }
    }
}

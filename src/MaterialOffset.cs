/*
 * Scrolls the material's "Base" texture sideways by 0.001 each frame, after the other updates have
 * run.
 */
using UnityEngine;

public class MaterialOffset : MonoBehaviour {
    public Renderer rend;
    public float i;

    void LateUpdate () {
        i += 0.001f;
        rend.material.SetTextureOffset ("Base", new Vector2 (i, 0));
	}
}

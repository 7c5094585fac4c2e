/*
 * Applies a full-screen shader to the camera image, passing it a running time value and the screen
 * size. When the shader lookup in Start finds nothing, the frame is copied unchanged. The material
 * is created on first use and destroyed on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/Antialiasing/FXAA")]
public class  CameraFilterPack_Antialiasing_FXAA : MonoBehaviour
{
    #region Variables
    public Shader SCShader;
    private Vector4 ScreenResolution;
    private Material SCMaterial;
    #endregion

    #region Properties
    float TimeX = 1.0f;
    Material material
    {
        get
        {
            if (SCMaterial == null)
            {
                SCMaterial = new Material(SCShader);
                SCMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return SCMaterial;
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        SCShader = Shader.Find("CameraFilterPack/Antialiasing_FXAAFXAA");
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
    }


    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (SCShader != null)
        {
            TimeX += Time.deltaTime;
            if (TimeX > 100) TimeX = 0;
            material.SetFloat("_TimeX", TimeX);
            // Uses the screen dimensions rather than the source texture's, so the two can differ
            // when the camera renders into a texture of another size.
            material.SetVector("_ScreenResolution", new Vector2(Screen.width, Screen.height));
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }



    // Update
    void Update()
    {

    }

    void OnDisable()
    {
        if (SCMaterial)
        {
            DestroyImmediate(SCMaterial);
        }
    }

}

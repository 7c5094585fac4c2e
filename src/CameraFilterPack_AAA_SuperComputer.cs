/*
 * Renders the camera image through a full-screen shader material, feeding it time, shape, border,
 * spot and alpha settings each frame. The public static Change fields act as one channel shared by
 * every instance. Start and OnValidate push the inspector values into them, and in play mode
 * Update copies them back, so code that writes the statics steers the effect. Without a shader the
 * frame is copied unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/AAA/Super Computer")]
public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour
{
    #region Variables
    public Shader SCShader;
    private Vector4 ScreenResolution;
    private Material SCMaterial;
    /// <summary>
    /// Shared across all instances. In play mode Update copies these into the instance fields every
    /// frame, and Start overwrites these defaults with the inspector values.
    /// </summary>
    public static float ChangeBorderSize = 1;
    public static float ChangeSpotSize = 2.8f;
    public static float ChangeAlphaHexa = 1;
    public static Color ChangeBorderColor;
    public static Color ChangeHexaColor;
    public static float ChangeValue;
    public static Vector2 Changecenter;
    public static float ChangeRadius;

    [Range(0f, 1f)]
    public float _AlphaHexa = 1;
    float TimeX = 1.0f;
    [Range(-20f, 20f)] public float ShapeFormula = 10f;
    [Range(0f, 6f)] public float Shape = 1f;
    [Range(-4f, 4f)] public float _BorderSize = 1f;
    public Color _BorderColor = new Color(0f, 0.2f, 1f, 1f);
    public float _SpotSize = 2.5f;
    public Vector2 center = new Vector2(0f, 0f);
    public float Radius = 0.77f;
    #endregion

    #region Properties

    Material material
    {
        get
        {
            // Created on first use, after Start has looked up the shader. HideAndDontSave keeps it
            // out of the hierarchy and out of scene saves, so OnDisable has to destroy it, and the
            // next access recreates it.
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

        ChangeValue = ShapeFormula;
        Changecenter = center;
        ChangeRadius = Radius;
        ChangeAlphaHexa = _AlphaHexa;
        ChangeBorderSize = _BorderSize; ;
        ChangeBorderColor = _BorderColor;
        ChangeSpotSize = _SpotSize;

        // Replaces any shader assigned in the inspector. If the lookup fails the field is null and
        // OnRenderImage falls back to a plain copy.
        SCShader = Shader.Find("CameraFilterPack/AAA_Super_Computer");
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
            // The clock runs at a quarter of real time, so 4 s of frames add 1. Wrapping to 0 past
            // 100 keeps _TimeX within 0..100.
            TimeX += Time.deltaTime / 4f;
            if (TimeX > 100) TimeX = 0; 
            material.SetFloat("_TimeX", TimeX);
            material.SetFloat("_Value", ShapeFormula);
            material.SetFloat("_Value2", Shape);
            material.SetFloat("_PositionX", center.x);
            material.SetFloat("_PositionY", center.y);
            material.SetFloat("_Radius", Radius);
            material.SetFloat("_BorderSize", _BorderSize);
            material.SetColor("_BorderColor", _BorderColor);
            material.SetFloat("_AlphaHexa", _AlphaHexa);
            material.SetFloat("_SpotSize", _SpotSize);

            material.SetVector("_ScreenResolution", new Vector4(sourceTexture.width, sourceTexture.height, 0.0f, 0.0f));
            Graphics.Blit(sourceTexture, destTexture, material);

        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }



    /// <summary>
    /// Runs when inspector values change. Pushing them into the statics stops Update from reverting
    /// inspector edits made during play on the next frame.
    /// </summary>
    void OnValidate()
    {
        ChangeValue = ShapeFormula;
        Changecenter = center;
        ChangeRadius = Radius;
        ChangeBorderSize = _BorderSize;
        ChangeBorderColor = _BorderColor;
        ChangeSpotSize = _SpotSize;
        ChangeAlphaHexa = _AlphaHexa;
    }

    // Update
    void Update()
    {
        if (Application.isPlaying == true)
        {
            ShapeFormula = ChangeValue;
            center = Changecenter;
            Radius = ChangeRadius;
            _BorderSize = ChangeBorderSize;
            _BorderColor = ChangeBorderColor;
            _SpotSize = ChangeSpotSize;
            _AlphaHexa = ChangeAlphaHexa;
        }
    }

    void OnDisable()
    {
        if (SCMaterial)
        {
            DestroyImmediate(SCMaterial);
        }
    }

}

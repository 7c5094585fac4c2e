/*
 * Sets graphics options for a Lightweight Pipeline project. At start it caps the frame rate at 60,
 * matches the main camera's aspect to the screen and fixes the rendering resolution at 1280×720.
 * Setresolution maps a UI slider onto the pipeline's render scale. Three context-menu commands
 * gather the objects tagged "Add_Lod", give each one a single-level LODGroup, or remove those
 * groups. Find must run before SetLods or Clear so that AllObjectsOfLods is filled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Rendering.LightweightPipeline;


public class StandartSettings : MonoBehaviour {

    public Slider Graphic;

    public LightweightPipelineAsset LWPA;

    LODGroup group;

   [Range(0.1f, 5.0f)]
    public float Rendering = 0.8f;

    public bool Shadows;

    public GameObject[] AllObjectsOfLods;

    public Vector2 Cam;



    // Use this for initialization
    void Start ()
    {
        Application.targetFrameRate = 60;


        Cam.x = Screen.width;
        Cam.y = Screen.height;

        Camera.main.aspect = Cam.x/Cam.y;

        Display.main.SetRenderingResolution(1280, 720);
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Setresolution()
    {
        
        // The slider value is divided by 20, so a value of 16 gives a render scale of 0.8.
        LWPA.renderScale = Graphic.value/20f;
    }

    [ContextMenu("Clear All objects of Tags")]
    public void Clear()
    {
        for (int i = 0; i < AllObjectsOfLods.Length; i++)
        {
            if (AllObjectsOfLods[i].GetComponent<LODGroup>())
            {
                // DestroyImmediate is used because these commands run from the context menu in
                // edit mode, where Destroy does not take effect.
                DestroyImmediate(AllObjectsOfLods[i].GetComponent<LODGroup>());
            }  
        }
    }

    [ContextMenu("Find All objects of Tags")]
    public void Find()
    {
        AllObjectsOfLods = GameObject.FindGameObjectsWithTag("Add_Lod");
    }

    [ContextMenu("Set_LODs")]
    public void SetLods()
    {
        // There is one LOD level, so once an object's screen height falls below about 7.7% of the
        // screen it has no level left and is culled.
        LOD[] AllLODS = new LOD[1];

        for (int i = 0; i < AllObjectsOfLods.Length; i++)
        {
            group = AllObjectsOfLods[i].AddComponent<LODGroup>();

            Renderer[] RenderLod0 = new Renderer[1];
            // Only the object's own Renderer is used, not those of its children.
            RenderLod0[0] = AllObjectsOfLods[i].GetComponent<Renderer>();
        
        
            AllLODS[0] = new LOD(0.076923079f, RenderLod0);

            group.SetLODs(AllLODS);
            group.RecalculateBounds();
        }

  

    }
}

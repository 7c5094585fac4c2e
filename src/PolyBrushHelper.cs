using UnityEngine;

public class PolyBrushHelper : MonoBehaviour
{
    public MeshFilter MeshFiltr;
    public Mesh MESH;


    // Use this for initialization
    void Start()
    {
        MeshFiltr = GetComponent<MeshFilter>();
    }

    // Update is called once per frame
    void Update()
    {
        // Assigns the mesh on the first frame and then removes this component.
        MeshFiltr.mesh = MESH;
        Destroy(this);
    }
}

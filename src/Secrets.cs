/*
 * Each USE call grows the OBJ_USE objects; once Health is zero, the next call shows DestroyOBJ,
 * removes MineOBJ and spawns EXP.
 */
using UnityEngine;

public class Secrets : MonoBehaviour {

	public GameObject[] OBJ_USE;
	public int Health=100;
	public Transform EXP;
	public GameObject DestroyOBJ;
	public GameObject MineOBJ;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

public void USE()
{
if(Health>0)
{
Health = Health  - 1;
// scale is a float before the division, so the first call gives (100-99)/100 = 0.01 and the
// hundredth gives 1.
float scale = 100 - Health;
scale = scale /100;
for(int i = 0; i< OBJ_USE.Length; i++)
{
OBJ_USE[i].transform.localScale = new Vector3(scale,scale,scale);
}
}else
{
DestroyOBJ.SetActive(true);
Destroy(MineOBJ);
Instantiate(EXP, transform.position + new Vector3(0,1f,0), Quaternion.identity);
DestroyImmediate(GetComponent<MeshCollider>());
Destroy(GetComponent<MeshCollider>());
}

}

}

/*
 * Each frame casts a ray forward from the object, up to dist, and places target at the hit point,
 * facing along the surface normal. While the left mouse button is held and Mouse_Input is set, it
 * shows FIRE. At most every 0.1 seconds it spawns AudioShoot and дырка_от_пули at the hit point,
 * and it pushes any rigidbody that was hit.
 */
using UnityEngine;

public class raycastTwo : MonoBehaviour
{
	 

		public Transform дырка_от_пули;
	
public Transform target;
 
    public bool test;  public float Radius; public float Fors; public Transform Targetforlazer;
	public bool LazerTarget;
	
	
	/// <summary>
	/// timer starts at 2, so the first shot passes the 0.1-second check at once.
	/// </summary>
	public float dist = 10; float timer = 2; GameObject Nool; public GameObject OBJ;

	public Transform AudioShoot;

public GameObject FIRE;

public int chislo;

public int ogranichenie;

int posledneechislo = 1;

		GameObject dirkachislo;
public bool Mouse_Input;
	void Start()
	{
    }

	    void Update()
    {
		
		timer += Time.deltaTime;
		
		
			if(Input.GetMouseButton(0) & Mouse_Input)
				{
					
				test = true;
				
				}
				
				else
					{
						
				test = false;
				
				}
		
		if (LazerTarget)
		{
			Debug.DrawLine(Targetforlazer.position, Targetforlazer.position + Targetforlazer.transform.forward * 10000, Color.red);
		}
       
		
		Ray cast = new Ray(transform.position, transform.forward);
		RaycastHit hit;
if (Physics.Raycast(cast, out hit, dist))
        {
            if (hit.rigidbody)
            {
                // OBJ keeps the hit object that has a rigidbody, so the new hole can be attached
                // to it later.
                OBJ = hit.transform.gameObject;
            }
            else { OBJ = Nool; }
        target.position = hit.point;
        target.rotation= Quaternion.LookRotation(hit.normal); 
        }
		
		

		
		if(test)
		{
			
			FIRE.SetActive(true);
			
if (Physics.Raycast(cast, out hit, dist) & timer >= 0.1 & hit.distance >= 0)
{
    var guns = Instantiate(AudioShoot, hit.point, Quaternion.identity);
	
		var дыркаBullet = Instantiate(дырка_от_пули, hit.point, Quaternion.LookRotation(hit.normal));
		
				chislo = chislo + 1;
// When chislo reaches ogranichenie, every later shot destroys one object found with the tag
// "dirka".
if (chislo >= ogranichenie)
		{

			dirkachislo = GameObject.FindWithTag("dirka");
Destroy(dirkachislo);
			posledneechislo = posledneechislo +1;
		}


		
		if (hit.rigidbody)
            {
                // Making the hole a child of the struck object lets the hole move along with it.
                дыркаBullet.transform.SetParent(OBJ.transform);
            // The explosion is centred on the spawned audio object at the hit point, with an
            // upwards modifier of 1.
            hit.rigidbody.AddExplosionForce(Fors, guns.position, Radius, 1.0F);  }
	
    timer = 0;
}
			
		}
		
		// FIRE is turned off whenever the button is not held.
		if (!test | hit.distance <= 0)
		{
			
			FIRE.SetActive(false);
			
		}
		
		
    }

	




   	


}

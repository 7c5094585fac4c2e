/*
 * Holding this UI element down sets OpenHends on FLY_SHIP and plays the shot particles; releasing
 * it clears the flag and stops them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShipShoot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,  IDragHandler
{
	public FLY_SHIP script;
	public ParticleSystem PS_Shoot;
	// Use this for initialization
	void Start ()
	{}
	
	public void OnPointerDown(PointerEventData eventData)	
	{
		script.OpenHends =true;
		PS_Shoot.Play();
	}
    public void OnPointerUp(PointerEventData eventData)
    {
	script.OpenHends =false;PS_Shoot.Stop();
		
    }
    public void OnDrag(PointerEventData eventData)
    {
    }



/// <summary>
/// Run as a coroutine: the first pass waits one second and the second clears OpenHends, so the flag
/// drops one second after the coroutine starts.
/// </summary>
public IEnumerator Close()
{
		for(int i =0;i<2;i++)
		{
			if(i==1)
			{
				script.OpenHends =false;
			}else
			yield return new WaitForSeconds(1);
		}

}

	// Update is called once per frame
	void Update ()
	{}
}

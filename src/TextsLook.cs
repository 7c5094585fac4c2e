/*
 * Each frame, turns every object tagged TextLook at the last scan to face this object. UpdateTexts
 * rescans the scene so texts spawned later are included.
 */
using UnityEngine;

public class TextsLook : MonoBehaviour
{

    public GameObject[] Texts;
  
    // Start is called before the first frame update
    void Start()
    {
        UpdateTexts();
        
    }

    void LateUpdate()
    {
        for (int i=0;i<Texts.Length;i++)
        {
            Texts[i].transform.LookAt(transform.position);
            
        }
    }

    public void UpdateTexts()
    {
        Texts = GameObject.FindGameObjectsWithTag("TextLook");

    }
}

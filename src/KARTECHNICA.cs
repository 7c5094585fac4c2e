using UnityEngine;

public class KARTECHNICA : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Any particle touching a BOTS_II object deals 30 damage to it.
    /// </summary>
    private void OnParticleCollision(GameObject collision)
    {
        Debug.Log("hit");
        if (collision.GetComponent<BOTS_II>())
        {
            Debug.Log("damage");
            BOTS_II Bots = collision.transform.GetComponent<BOTS_II>();
            Bots.URN(30);
        }
    }
}

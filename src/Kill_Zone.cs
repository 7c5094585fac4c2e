using UnityEngine;

public class Kill_Zone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Touching the zone as "Player" respawns the Health found in the scene.
    /// </summary>
    void OnTriggerEnter(Collider col){
        if (col.tag == "Player")
        {
            Health HP = FindObjectOfType<Health>();
            HP.SPAWN_PLAYER();
        }
    }
}

/*
 * Aims a radar arrow at the nearest object tagged droids and fades a UI image with its distance
 * from Player. Update reloads the tagged objects only when Target is null, then picks the nearest
 * one, turns Ukaz toward it on the horizontal plane and copies that turn to RadarUkaz.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{

    public Color32 col;
    public Image sprt;
    public GameObject Target;
    public Transform Ukaz;
    public RectTransform RadarUkaz;
    public Transform Player;
    public float raznica;
    public float Dist;
    public GameObject[] gos;
    public int StartLenght;
    void Start()
    {
        gos = GameObject.FindGameObjectsWithTag("droids");

    }

    GameObject FindClosestEnemy()
    {
        float distance = Mathf.Infinity;
        foreach (GameObject go in gos)
        {
            if (go != null)
            {
                Vector3 diff = go.transform.position - Player.position;
                // Squared distances keep the same order as real ones without needing a square
                // root.
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    Target = go;
                    distance = curDistance;
                }
            }



        }
        return Target;
    }
    void Update()
    {
        if (Target == null)
        {
            gos = GameObject.FindGameObjectsWithTag("droids");
            if (gos.Length == 0) return;
            print("" + FindClosestEnemy().name);
        }
        print("" + FindClosestEnemy().name);
        Ukaz.LookAt(new Vector3(Target.transform.position.x, Ukaz.position.y, Target.transform.position.z));
        RadarUkaz.localRotation = Ukaz.localRotation;

        Dist = Vector3.Distance(Player.position, Target.transform.position);

        // Alpha steps down as distance grows: Dist 5 gives 153, which is 60% opaque. A value
        // exactly on a bound, or from 12 to 15, matches no branch and keeps the last alpha.
        if (Dist < 2)
        {
            col.a = 255;
        }
        else if (Dist > 2 & Dist < 4)
        {
            col.a = 204;
        }
        else if (Dist > 4 & Dist < 6)
        {
            col.a = 153;
        }
        else if (Dist > 6 & Dist < 8)
        {
            col.a = 102;
        }
        else if (Dist > 8 & Dist < 10)
        {
            col.a = 102;
        }
        else if (Dist > 10 & Dist < 12)
        {
            col.a = 51;
        }
        else if (Dist > 15)
        {
            col.a = 0;
        }


        sprt.color = col;
    }
}

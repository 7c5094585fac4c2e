/*
 * Hands out cover points to units that enter this trigger. A collider tagged "clones" takes the
 * first empty Clones slot i and is sent, through its BOTS_V, to AllUkritiya[i]. A "droids"
 * collider takes the first empty Droids slot i and becomes the ShootTarget of the clone in slot i,
 * if there is one. The RADAR coroutine records the nearest droid's distance, capped at 110, every
 * 3 seconds. AllUkritiya must be at least as long as Clones, and Clones at least as long as
 * Droids, for the indexing to work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ukritiya : MonoBehaviour {

    public Transform[] AllUkritiya;

    public int UkritiyaKol_Vo;

    public Transform[] Clones;

    public Transform[] Droids;

    public float Dist;
    // Use this for initialization
    void Start () {
        StartCoroutine(RADAR());
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "clones" )
        {
            // Nothing checks whether the clone is already stored, so a clone that enters again
            // takes another slot.
            for (int i = 0; i < Clones.Length; i++)
            {
                if (Clones[i] == null)
                {
                    Clones[i] = col.transform;

                    BOTS_V  scr = col.GetComponent<BOTS_V>();

                    scr.RunTarget = AllUkritiya[i];

                    scr.GoOnUkritie = true;

                    // Setting i to Length ends the loop after the first free slot. When every slot
                    // is full, the collider is ignored.
                    i = Clones.Length;
                }
            }
        }

        if (col.tag == "droids" )
        {
            for (int i = 0; i < Droids.Length; i++)
            {
                if (Droids[i] == null)
                {
                    Droids[i] = col.transform;

                    // Droid slot i is paired with clone slot i, if a clone holds it.
                    if (Clones[i]) Clones[i].GetComponent<BOTS_V>().ShootTarget = col.transform;

                    i = Droids.Length;
                }
            }
        }
    }

    public IEnumerator RADAR()
    {
        while (true)
        {
            // Dist is reset on each scan, so it reads 110 when no droid is closer. With droids at
            // 50 and 130, it ends at 50.
            Dist = 110;
            for (int i = 0; i < Droids.Length; i++)
            {
                if (Droids[i] == null)
                    continue;

                float distance = Vector3.Distance(transform.position, Droids[i].position);

                if (distance < Dist)
                {
                    Dist = distance;
                }
            }

            // Between scans, Dist keeps its last value for up to 3 seconds.
            yield return new WaitForSeconds(3);
        }
    }

    // Update is called once per frame
    void Update () {
        


    }

}

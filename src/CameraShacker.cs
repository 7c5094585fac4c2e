/*
 * Shakes a camera by easing it toward a random offset from a saved rest position, then back again.
 * SetStartPos must run first to record that rest position. StartShake picks the offset, stops any
 * shake it started before, and runs Shake for `time` seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CameraShacker : MonoBehaviour
{
    Vector3 startPos;
    public float time;
    public float lenght;
    private float x;
    private float y;
    private Coroutine shaking;

    void Start()
    {
    }

    public IEnumerator Shake(float Dur)
    {
        float elapce = 0;
        while (elapce < Dur)
        {
            transform.localPosition = Vector3.Slerp(transform.localPosition, new Vector3(startPos.x + x, startPos.y + y, startPos.z), Time.deltaTime / 2);
            elapce += Time.deltaTime;
            yield return null;
        }
        // After Dur seconds, keeps easing back toward startPos for 15 more seconds.
        while (elapce < Dur + 15)
        {
            transform.localPosition = Vector3.Slerp(transform.localPosition, startPos, Time.deltaTime * 3);
            elapce += Time.deltaTime;  
            yield return null;
        }
    }

    public IEnumerator EndShake()
    {
        float elapce = 0;
        while (elapce < 11)
        {
            transform.localPosition = Vector3.Slerp(transform.localPosition, startPos, Time.deltaTime);
            elapce += Time.deltaTime;
            yield return null;
        }
    }

    public void SetStartPos()
    {
        startPos = transform.localPosition;
    }

    public void StartShake()
    {
        if (shaking != null) StopCoroutine(shaking);
        // Offsets range from -2·lenght to 2·lenght; with lenght 0.1 that is up to ±0.2 on X and Y.
        x = Random.Range(-2.0f, 2.0f) * lenght;
        y = Random.Range(-2.0f, 2.0f) * lenght;
        shaking = StartCoroutine(Shake(time));
    }
}

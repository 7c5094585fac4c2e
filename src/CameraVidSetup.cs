/*
 * Applies two camera toggles. ResetSetup(1) reparents the camera under one of two objects
 * depending on TOGL1, and ResetSetup(2) switches first or third person depending on TOGL2. Any
 * other argument does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraVidSetup : MonoBehaviour
{
    public Transform TriaskaObj;
    public Transform NeTriaskaObj;
    private Transform Camera;
    public Transform Camera2;

    public Toggle TOGL1;
    public Toggle TOGL2;
    public bool Face1 = true;
    public bool triaska = true;
    public GameObject HEAD;
    private CameraCheckOBJ script;

    void Start()
    {
        Camera = transform;
        script = GetComponent<CameraCheckOBJ>();
    }

    public void ResetSetup(int i)
    {
        if (i == 1)
        {
            if (TOGL1.isOn)
            {
                Camera.SetParent(TriaskaObj);
                Camera.localPosition = new Vector3(-0.00012f, 0.00155f, +0.00121f);
                // Keeps the current pitch but zeroes yaw and roll, so the camera faces along its
                // new parent; with TOGL1 on, Camera2 also gets a 10° roll.
                Camera.localRotation = Quaternion.Euler(Camera.localRotation.eulerAngles.x, 0, 0);
                Camera2.localRotation = Quaternion.Euler(Camera2.localRotation.eulerAngles.x, 0, 10);
                triaska = true;
            }
            else
            {
                Camera.SetParent(NeTriaskaObj);
                Camera.localPosition = new Vector3(0.012f, 1.62f, +0.27f);
                Camera.localRotation = Quaternion.Euler(Camera.localRotation.eulerAngles.x, 0, 0);
                Camera2.localRotation = Quaternion.Euler(Camera2.localRotation.eulerAngles.x, 0, 0);
                triaska = false;
            }
        }
        if (i == 2)
        {
            if (TOGL2.isOn)
            {
                // First person disables the CameraCheckOBJ on this object, which stops its Update,
                // and hides HEAD; third person instead sets Camera2 20 units back.
                Camera2.localPosition = new Vector3(0, 0, 0);
                HEAD.SetActive(false);
                script.enabled = false;
                Face1 = true;
            }
            else
            {
                Camera2.localPosition = new Vector3(0, 0, -20);
                HEAD.SetActive(true);
                script.enabled = true;
                Face1 = false;
            }
        }
    }
}

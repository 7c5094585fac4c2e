/*
 * Turns the object from mouse movement. Raw input builds up the target angles xRotation and
 * yRotation, and the shown angles ease toward them each frame.
 */
using UnityEngine;

public class MouseLookScript : MonoBehaviour
{
    [HideInInspector]
    float xRotation;
    [HideInInspector]
    float yRotation;
    [HideInInspector]
    float currentXRotation;
    [HideInInspector]
    float currentYRotation;
    [HideInInspector]
    float xRotationV;
    [HideInInspector]
    float yRotationV;

    float lookSensitivity = 3.5f;
    float lookSmoothDamp = 0.1f;
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
        xRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;
        yRotation += Input.GetAxis("Mouse X") * lookSensitivity;
        // Pitch is kept within ±90 degrees so the view cannot flip over the top, while yaw can
        // grow without limit.
        xRotation = Mathf.Clamp(xRotation, -90, 90);
        // SmoothDamp reaches the target in about lookSmoothDamp seconds. It keeps its running
        // speed in xRotationV, so that field has to last from frame to frame.
        currentXRotation = Mathf.SmoothDamp(currentXRotation, xRotation, ref xRotationV, lookSmoothDamp);
        currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);
        transform.rotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);
	}
}

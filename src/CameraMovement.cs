/*
 * Moves the object sideways along x under control of the LEFT and RIGHT arrow keys, and draws an
 * instruction label across the top of the screen. Start sets up the label's style. Update builds a
 * speed that eases back to zero, then moves the x position by it within [-34, 33], keeping y at 0
 * and z at -2.5.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private void OnGUI()
    {
        GUI.Label(new Rect(0f, 0f, Screen.width, 100f), new GUIContent("Use LEFT and RIGHT arrow to move with the camera."), this.m_Style);
    }

    private void Start() 
    {
        this.m_Style.fontSize = 32;
        this.m_Style.normal.textColor = Color.white;
        this.m_Style.alignment = TextAnchor.UpperCenter;
    }

    private void Update()
    {
        // Drag each frame removes 1.5·deltaTime of the speed. At 60 fps a speed of 10 becomes 10 −
        // 10·1.5/60 = 9.75, so the camera coasts to a stop once the key is released.
        this.m_CameraSpeed += (0f - this.m_CameraSpeed) * 1.5f * Time.deltaTime;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Holding a key accelerates the camera by 10 units/s², and its speed never goes past
            // ±10.
            this.m_CameraSpeed = Mathf.Max(this.m_CameraSpeed - 10f * Time.deltaTime, -10f);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            this.m_CameraSpeed = Mathf.Min(this.m_CameraSpeed + 10f * Time.deltaTime, 10f);
        }
        // At the clamp edges the position stops moving, but the speed is left as it is.
        this.m_CameraPosition.x = Mathf.Clamp(this.m_CameraPosition.x + this.m_CameraSpeed * Time.deltaTime, -34f, 33f);
        gameObject.transform.position = this.m_CameraPosition;
    }

    private Vector3 m_CameraPosition = new Vector3(0f, 0f, -2.5f);
    private float m_CameraSpeed;
    private GUIStyle m_Style = new GUIStyle();
}

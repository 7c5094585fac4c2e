using UnityEngine;
using UnityEngine.UI;
public class Interface_Toggle : MonoBehaviour
{
    Toggle TOGL;
    public GameObject INTERFACE;
    // Start is called before the first frame update
    void Start()
    {
        TOGL = GetComponent<Toggle>();
    }
    /// <summary>
    /// Shows the interface panel exactly when the toggle is on.
    /// </summary>
    public void SET()
    {
        if (TOGL.isOn == false)
            INTERFACE.SetActive(false);
        else
            INTERFACE.SetActive(true);
    }
}

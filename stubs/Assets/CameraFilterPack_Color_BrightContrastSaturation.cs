// Stand-in for a third-party image effect script (not the original): it keeps the brightness,
// contrast and saturation that SettingsInGame sets, and renders nothing here.
using UnityEngine;

public class CameraFilterPack_Color_BrightContrastSaturation : MonoBehaviour
{
	public float Brightness = 1f;
	public float Contrast = 1f;
	public float Saturation = 1f;
}

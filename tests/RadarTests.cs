using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RadarTests : EngineTest
{
	static void Faces(Transform t, Vector3 p) { Near((p - t.position).normalized, t.forward); }

	[Fact]
	public void Radar()
	{
		var cam = Go("MainCamera", new Vector3(0, 0, -10), tag: "MainCamera");
		cam.AddComponent<Camera>();
		var texts = cam.AddComponent<TextsLook>();
		var label = Go("TextLook", new Vector3(4, 2, 0), tag: "TextLook");
		var look = new GameObject("look").AddComponent<LookImages>();
		look.Cam = cam.transform;
		var image = Go("loock", new Vector3(-5, 1, 3), tag: "loock");

		// Radar: with no droids yet it waits; then droids 3 and 9 units from the player appear.
		var radar = new GameObject("radar").AddComponent<Radar>();
		radar.Player = new GameObject("player").transform;
		radar.Ukaz = Go("Untagged", new Vector3(0, 5, 0)).transform;
		radar.RadarUkaz = new GameObject("arrow", typeof(RectTransform)).GetComponent<RectTransform>();
		radar.sprt = new GameObject("sprite").AddComponent<Image>();
		PlayerLoop.Run(2);
		NoExceptions();
		var near = Go("droids", new Vector3(3, 0, 0), tag: "droids"); var far = Go("droids", new Vector3(0, 0, 9), tag: "droids");

		// Marker: a target 15 ahead of the camera and 2 to its right, its top (one height up) at the camera's height.
		var marcers = new GameObject("marcers").AddComponent<MARCERS>();
		marcers.HUD = new GameObject("hud", typeof(RectTransform));
		marcers.Marker = new GameObject("marker", typeof(RectTransform), typeof(RawImage));
		marcers.Target = Go("Untagged", new Vector3(2, -1, 5));
		marcers.Cam = cam.GetComponent<Camera>();
		marcers.ukaz = Go("Untagged", new Vector3(0, 0, -10)).transform;

		// Indicator: a unit cube 5 ahead of the camera; its near face is 4.5 away.
		var cube = Go("Untagged", new Vector3(0, 0, -5));
		cube.AddComponent<MeshRenderer>();
		var ind = new GameObject("ind", typeof(RectTransform)).AddComponent<UISelectionIndicator>();
		ind.obj = cube;

		PlayerLoop.Step();
		Assert.Equal(near, radar.Target);
		Near(Vector3.right, radar.Ukaz.forward);
		Assert.Equal(radar.Ukaz.localRotation, radar.RadarUkaz.localRotation);
		Assert.Equal(204 / 255f, radar.sprt.color.a, 4);

		var wp = marcers.HUD.transform.GetChild(0);
		Assert.True(wp.GetComponent<RawImage>().enabled);
		Near(new Vector3(Screen.width / 2f + 2 / (15 * Mathf.Tan(30 * Mathf.Deg2Rad)) * Screen.height / 2f, Screen.height / 2f), (Vector2)wp.position);

		float half = 0.5f / (4.5f * Mathf.Tan(30 * Mathf.Deg2Rad)) * Screen.height / 2f;
		var rt = ind.GetComponent<RectTransform>();
		Near(new Vector3(Screen.width / 2f - half, Screen.height / 2f - half), rt.position);
		Near(new Vector2(2 * half, 2 * half), rt.sizeDelta);

		Faces(label.transform, cam.transform.position);
		Faces(image.transform, cam.transform.position);

		// The nearest droid dies: the arrow turns to the other one and fades.
		Object.Destroy(near);
		marcers.Target.transform.position = new Vector3(0, -1, -20);
		cam.transform.position = new Vector3(0, 3, -10);
		PlayerLoop.Run(2);
		Assert.Equal(far, radar.Target);
		Near(Vector3.forward, radar.Ukaz.forward);
		Assert.Equal(102 / 255f, radar.sprt.color.a, 4);
		Assert.False(wp.GetComponent<RawImage>().enabled);
		Faces(label.transform, cam.transform.position);
		Faces(image.transform, cam.transform.position);
		NoExceptions();
	}
}

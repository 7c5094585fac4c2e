/*
 * Wires the camera controllers, pivot, mouse look, third-person camera checks and obstacle camera
 * around one player, and drives them with pointer drags, mouse axes and keys. The drag checks run
 * identically on NewCameraController and Camera_Controller_Only. Then 400 frames of input move
 * every rig at once, before the first-person toggle, the camera setup toggle and the death camera
 * are checked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LookingTests : WalkKit
{
	[Fact]
	public void Looking()
	{
		var body = Go("Player");
		var an = body.Add<Animator>();
		var ncc = Add<NewCameraController>("Panel");
		var pers = Go("Pers"); pers.SetActive(false);
		ncc.script = pers.Add<Offline_Pers>();
		ncc.HP = body.Add<Health>(); ncc.anim = an; ncc.MainObjPlayer = body.transform;
		var only = Add<Camera_Controller_Only>("Panel2");
		ncc.Kamera1 = Tr("Yaw", Vector3.up); ncc.Kamera2 = Tr("Pitch", Vector3.up, ncc.Kamera1);
		only.Kamera1 = Tr("Yaw", Vector3.up); only.Kamera2 = Tr("Pitch", Vector3.up, only.Kamera1);
		// Each rig with its yaw transform and the pitch transform under it.
		var rigs = new (MonoBehaviour, Transform, Transform)[] { (ncc, ncc.Kamera1, ncc.Kamera2), (only, only.Kamera1, only.Kamera2) };
		var pivot = Add<Camera_Pivot>("Pivot"); pivot.Target = ncc.Kamera1;
		var mouse = Add<MouseLookScript>("Head");

		// Third person: Point1 looks back at Point2, 3 behind; a wall 1 behind pulls Point2 in.
		var p1 = Go("Point1", Vector3.up); p1.transform.rotation = Quaternion.Euler(0, 180, 0);
		var p2 = Add<Camera>("Point2", new Vector3(0, 1, -3), p1.transform); p2.tag = "MainCamera";
		var dc = Add<Camera>("DeathCam", new Vector3(0, 3, 0), p1.transform); dc.tag = "MainCamera"; dc.gameObject.SetActive(false);
		var cco = p1.Add<CameraCheckOBJ>();
		cco.Point1 = p1.transform; cco.Point2 = p2.transform; cco.cam = p2; cco.anim = an; cco.deathCam = dc.transform;
		cco.HUD = Go("HUD"); cco.OBJ_disabled = Go("Mesh");
		cco.DeathKillTarget = Tr("Killer", new Vector3(10, 0, 0));
		var set = Add<SettingsInGame>("Settings"); set.enabled = false; set.sv.HUD = 1;
		var vid = p1.Add<CameraVidSetup>();
		vid.TOGL2 = Add<Toggle>("Toggle"); vid.Camera2 = p2.transform; vid.HEAD = cco.OBJ_disabled;
		Box(new Vector3(0, 1, -1.5f), new Vector3(4, 4, 1));

		// checkObstacleUPD's ray starts 1 behind its root; the wall's face is 6 further back.
		var obst = Add<checkObstacleUPD>("Cam", new Vector3(100, 0, -10), Tr("Root", new Vector3(100, 0, 0))); obst.mask = 1;
		var wall = Box(new Vector3(100, 0, -7.5f), new Vector3(4, 4, 1));
		var cm = Add<CameraMovement>("Cam3");

		// 450 px right turns 90 degrees; 100 px down pitches 20; past 250 px the pitch holds; a new
		// drag starts from the saved pitch, capped at 250 px (50 degrees).
		foreach (var (c, yaw, pitch) in rigs)
		{
			((IPointerDownHandler)c).OnPointerDown(At(0, 0));
			((IDragHandler)c).OnDrag(At(450, -100));
			// 450 px for 90 degrees and 100 px for 20 are both 5 px per degree.
			Same(Quaternion.Euler(0, 90, 0), yaw.rotation);
			Same(Quaternion.Euler(20, 0, 0), pitch.localRotation);
			((IDragHandler)c).OnDrag(At(450, -300));
			Same(Quaternion.Euler(20, 0, 0), pitch.localRotation);
			((IPointerUpHandler)c).OnPointerUp(At(450, -300));
			((IPointerDownHandler)c).OnPointerDown(At(0, 0));
			((IDragHandler)c).OnDrag(At(0, 50));
			// Read in world space, so the parent's 90 degree yaw shows alongside the 40 degree
			// pitch.
			Same(Quaternion.Euler(40, 90, 0), pitch.rotation);
		}
		Assert.Equal(450f, ncc.script.MaxMaxDistance);
		Input.SetAxis("Mouse X", 1); Input.SetAxis("Mouse Y", -10);
		Input.SetKey(KeyCode.RightArrow, true);
		// The right arrow stays held through both runs, 400 frames in all.
		Run(10);
		Input.SetAxis("Mouse X", 0); Input.SetAxis("Mouse Y", 0);
		Near(new Vector3(0, 1, -1 + 1 / 30f), p2.transform.position);
		Run(390);
		// The body and the pivot follow the yaw rig.
		Same(ncc.Kamera1.rotation, body.transform.rotation);
		Same(ncc.Kamera1.rotation, pivot.transform.rotation);
		// 10 frames at 3.5 per unit of axis: yaw 35, pitch clamped at 90.
		Same(Quaternion.Euler(90, 35, 0), mouse.transform.rotation);
		// The obstacle camera stops stopDistance short of the wall face.
		Assert.Equal(-(6 - obst.stopDistance), obst.transform.localPosition.z, 3);
		Assert.Equal(33f, cm.transform.position.x);
		// With the wall gone, the camera backs out to its full distance within 150 frames.
		wall.gameObject.SetActive(false);
		Run(150);
		Assert.Equal(-obst.maxDistanceToPlayer, obst.transform.localPosition.z, 3);

		// The first call switches to first person: Point2 moves onto Point1, the HUD shows, the
		// mesh hides and the arms layer gets full weight.
		cco.ResetFace();
		Assert.Equal(Vector3.zero, p2.transform.localPosition);
		Assert.True(cco.HUD.activeSelf && !cco.OBJ_disabled.activeSelf && an.GetBool("oneface"));
		Assert.Equal(1f, an.GetLayerWeight(2));
		cco.ResetFace();
		Near(new Vector3(0, 0, 3), p2.transform.localPosition);
		// Back in third person the arms layer is off again.
		Assert.True(!cco.HUD.activeSelf && cco.OBJ_disabled.activeSelf && an.GetLayerWeight(2) == 0);
		// With TOGL2 on, ResetSetup(2) switches CameraCheckOBJ off and hides the mesh; with it
		// off, both come back.
		vid.TOGL2.isOn = true; vid.ResetSetup(2);
		Assert.False(cco.enabled || cco.OBJ_disabled.activeSelf);
		vid.TOGL2.isOn = false; vid.ResetSetup(2);
		Assert.True(cco.enabled && cco.OBJ_disabled.activeSelf);

		Assert.Same(p2, Camera.main);
		// Kill 0 hands Camera.main to the death camera, which then closes in on the killer each
		// frame.
		cco.kill(0);
		Assert.Same(dc, Camera.main);
		var k = cco.DeathKillTarget.position;
		float far = Vector3.Distance(dc.transform.position, k);
		Run(10);
		Assert.True(Vector3.Distance(dc.transform.position, k) < far);
		// Kill 1 returns Camera.main to Point2 and resets the death camera to 2 up from Point1.
		cco.kill(1);
		Assert.Same(p2, Camera.main);
		Assert.Equal(Vector3.up * 2, dc.transform.localPosition);
		NoExceptions();
	}
}

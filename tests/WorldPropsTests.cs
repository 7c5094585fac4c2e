/*
 * Drives a scene of small world components, two camera filters and a walking player frame by
 * frame, checking each effect after a known frame count. Frames advance through PlayerLoop.Step or
 * Run, so every expected value counts frames from the start: one Step, one more after the door,
 * eight more, then the W release. The player's moves between trigger zones drive the mirror switch
 * and the door. The two filters are told apart by the last blitted material.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldPropsTests : EngineTest
{
	/// <summary>
	/// Makes a tagged trigger box at the given x and returns the component added to it.
	/// </summary>
	static T Zone<T>(string tag, float x) where T : Component
	{
		var go = Go(tag, new Vector3(x, 0, 0), tag: tag);
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<T>();
	}

	[Fact]
	public void WorldProps()
	{
		float dt = 0.02f;
		var scroll = Go("Untagged").AddComponent<MaterialOffset>();
		scroll.rend = scroll.gameObject.AddComponent<MeshRenderer>();
		var matrica = Go("Untagged").AddComponent<MeshRenderer>();
		matrica.gameObject.AddComponent<LiveMatrica>();
		var plane = Go("Untagged").transform;
		Go("Untagged").AddComponent<Planes_Rotate>().Planes = new[] { plane };
		var spin = Go("Untagged").AddComponent<Rigidbody>();
		spin.useGravity = false;
		// tumble is private, so it is set by reflection before any frame runs; later checks expect
		// a spin magnitude above zero and at most 2.
		typeof(RandomRotator).GetField("tumble", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(spin.gameObject.AddComponent<RandomRotator>(), 2f);
		var holder = Go("Untagged").AddComponent<RotateOnStartRotation>();
		// The shadow keeps the holder's rotation from start, and resetting the holder later must
		// not move it.
		holder.transform.rotation = Quaternion.Euler(0, 45, 0);
		var shadow = Go("shadow", tag: "shadow").transform;
		var poly = Go("Untagged").AddComponent<PolyBrushHelper>();
		poly.gameObject.AddComponent<MeshFilter>();
		poly.MESH = new Mesh();
		var toggle = Go("Untagged").AddComponent<Toggle>();
		var panel = toggle.gameObject.AddComponent<Interface_Toggle>();
		panel.INTERFACE = Go("Untagged");
		var clock = Go("Untagged").AddComponent<timer>();
		clock.timerText = Go("Untagged").AddComponent<Text>();
		clock.one = 185;
		var legs = Go("Untagged").AddComponent<animplay>();
		legs.anim = legs.gameObject.AddComponent<Animation>();
		var steps = Go("Untagged").AddComponent<Steps>();
		steps.AUD = steps.gameObject.AddComponent<AudioSource>();
		steps.CLP = new[] { new AudioClip() };

		// The player walks from mirror A's zone (x 20) through the door (x 30) to mirror B's (x 40).
		var player = Go("Player", new Vector3(20, 0, 0), tag: "Player");
		player.AddComponent<BoxCollider>();
		var set = player.AddComponent<ReflectionSet>();
		var mirrorA = set.refl = Zone<MirrorReflection>("REF", 20);
		var mirrorB = Zone<MirrorReflection>("REF", 40);
		mirrorB.enabled = false;
		var door = Zone<user>("Untagged", 30);
		door.anim = door.gameObject.AddComponent<Animator>();
		door.AUD = door.gameObject.AddComponent<AudioSource>();
		door.CLP = new[] { new AudioClip() };
		door.PS = door.gameObject.AddComponent<ParticleSystem>();

		var cam = Go("Untagged").AddComponent<Camera>();
		var computer = cam.gameObject.AddComponent<CameraFilterPack_AAA_SuperComputer>();
		computer.ShapeFormula = 7;
		var fxaa = cam.gameObject.AddComponent<CameraFilterPack_Antialiasing_FXAA>();
		var screen = new Vector4(Screen.width, Screen.height, 0, 0);

		Input.SetKey(KeyCode.W, true);
		PlayerLoop.Step();
		// Both filters blit in the first frame; FXAA, added second, blits last, and its _TimeX is
		// 1 plus one dt.
		Assert.Equal(2, Graphics.BlitCount);
		var m = Graphics.LastBlitMaterial;
		Assert.Equal("CameraFilterPack/Antialiasing_FXAAFXAA", m.shader.name);
		Assert.Equal(1 + dt, m.GetFloat("_TimeX"), 5);
		Assert.Equal(screen, m.GetVector("_ScreenResolution"));
		// From here only the super computer filter blits, once per frame.
		fxaa.enabled = false;
		// 185 - 60 at start, less a frame: 2 min 4.98 s shows whole minutes and seconds.
		Assert.Equal("2:04", clock.timerText.text);
		Assert.Equal(poly.MESH, poly.GetComponent<MeshFilter>().sharedMesh);
		// The helper copies MESH into the filter and then removes itself, so Unity's overloaded
		// equality reports it as null.
		Assert.True(poly == null);
		Assert.True(mirrorA.enabled);
		player.transform.position = new Vector3(30, 0, 0);
		PlayerLoop.Step();
		// At x = 30 the player is inside the door's trigger.
		Assert.True(door.BL && door.anim.GetBool("use") && door.PS.isPlaying);
		player.transform.position = new Vector3(40, 0, 0);
		holder.transform.rotation = Quaternion.identity;
		PlayerLoop.Run(8);
		Assert.False(door.anim.GetBool("use"));
		// By now the door has played two one-shot sounds and cleared its "use" flag.
		Assert.Equal(2, door.AUD.OneShots.Count);
		Assert.False(mirrorA.enabled);
		// Entering mirror B's zone swaps which mirror is enabled.
		Assert.True(mirrorB.enabled);
		door.USE(1);
		Assert.False(door.GetComponent<Collider>().enabled);

		// Ten frames in.
		Assert.Equal(11, Graphics.BlitCount);
		m = Graphics.LastBlitMaterial;
		Assert.Equal("CameraFilterPack/AAA_Super_Computer", m.shader.name);
		Assert.Equal(7, m.GetFloat("_Value"));
		Assert.Equal(computer.Radius, m.GetFloat("_Radius"));
		// This filter's time runs at a quarter rate: 1 + 10 × 0.02 / 4 = 1.05.
		Assert.Equal(1 + 10 * dt / 4, m.GetFloat("_TimeX"), 4);
		Assert.Equal(screen, m.GetVector("_ScreenResolution"));
		// After ten frames, 0.2 s, the scroll offset has moved 0.01 along x and the matrix texture
		// 2.0 along y, 0.2 per frame.
		Assert.Equal(0.01f, scroll.rend.material.GetTextureOffset("Base").x, 4);
		Assert.Equal(10 * 0.2f, matrica.material.GetTextureOffset("_MainTex").y, 3);
		// Ten frames turn the plane 3 degrees, 0.3 per frame.
		Assert.Equal(3f, plane.eulerAngles.y, 2);
		Assert.Equal(Quaternion.Euler(0, 45, 0), shadow.rotation);
		float w = spin.angularVelocity.magnitude;
		Assert.InRange(w, 1e-6f, 2f);
		// The spin is steady: the angle turned from identity equals the angular speed times 0.2 s,
		// to within 1 degree.
		Assert.Equal(w * Mathf.Rad2Deg * 10 * dt, Quaternion.Angle(Quaternion.identity, spin.transform.rotation), 1);
		Assert.True(legs.anim.IsPlaying("legoman_Run"));
		Input.SetKey(KeyCode.W, false);
		PlayerLoop.Step();
		// Frame eleven ends LiveMatrica's cycle.
		Assert.Equal(new Vector2(0, 0.8f), matrica.material.GetTextureOffset("_MainTex"));
		PlayerLoop.Step();
		// Idle takes over one frame after W is released.
		Assert.True(legs.anim.IsPlaying("legoman_Idle"));

		steps.Step(1); steps.Step(1); steps.Step(2);
		Assert.Equal(2, steps.AUD.OneShots.Count);
		toggle.isOn = true; panel.SET();
		// SET copies the toggle's state onto INTERFACE's active flag.
		Assert.True(panel.INTERFACE.activeSelf);
		toggle.isOn = false; panel.SET();
		Assert.False(panel.INTERFACE.activeSelf);

		Vector3 p0 = Vector3.zero, p1 = new Vector3(8, 0, 0), c0 = new Vector3(0, 8, 0), c1 = new Vector3(8, 8, 0);
		// The cubic takes its arguments as (p0, p1, c0, c1); at t = 0.5 the weights are 1/8, 3/8,
		// 3/8, 1/8, so x = 3/8·8 + 1/8·8 = 4 and y = 3/8·8 + 3/8·8 = 6.
		Assert.Equal(new Vector3(4, 6, 0), Curve.CalculateBezier(p0, p1, c0, c1, 0.5f));
		// Quadratic: 1/4·p0 + 1/2·c0 + 1/4·p1 = (2, 4, 0).
		Assert.Equal(new Vector3(2, 4, 0), Curve.CalculateBezier(p0, p1, c0, 0.5f));
		// At t = 1 the cubic's derivative is 3 × (p1 − c1) = (0, −24, 0).
		Assert.Equal(3 * (p1 - c1), Curve.CalculateBezierDerivative(p0, p1, c0, c1, 1));
		NoExceptions();
	}
}

/*
 * Drives the sword-training controls on one player object: hand IK toward a tagged handle, the
 * blade trail's line reaching the floor, the on/off button, a drag on the view panel steering a
 * jump, strikes against a dummy, and flying. Each part is wired field by field before the first
 * step; the floor box's top is at y = 0 and the player stands at y = 1. The steps run in order
 * because the strikes and flight start from where the jump left the player.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SwordTrainingTests : EngineTest
{
	[Fact]
	public void SwordTraining()
	{
		// Fixed step used in every expected number below.
		float dt = 0.02f;
		Go("o", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		var player = Go("o", new Vector3(0, 1, 0));
		var anim = player.AddComponent<Animator>();
		var aud = player.AddComponent<AudioSource>();
		var jadi = player.AddComponent<Jadi_Controller>();
		jadi.charControl = player.AddComponent<CharacterController>();
		jadi.STICK = new GameObject("stick").transform;
		jadi.Button_Text = new GameObject("text").AddComponent<Text>();
		jadi.JumpButton = new GameObject("jump");
		jadi.LightsiberTrail = new GameObject("trail").AddComponent<MeshRenderer>();
		jadi.anim_LAZER = new GameObject("blade").AddComponent<Animator>();
		jadi.clips = new[] { new AudioClip(), new AudioClip() };
		jadi.Navodka = new GameObject("navodka").transform;
		var target = Go("o", Vector3.zero);
		var dummy = target.AddComponent<StairDismount>();
		dummy.anim = target.AddComponent<Animator>();
		var body = Go("o", Vector3.zero).AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.transform.SetParent(target.transform);
		jadi.Target = target.transform;
		jadi.ScriptTarget = dummy;

		var ik = player.AddComponent<IK>();
		// One transform serves as both the one-hand and the normal target, so the left hand's
		// fallback position equals the one-hand target.
		ik.targetOnehand = ik.targetnormal = Go("o", new Vector3(-1, 1, 1)).transform;
		ik.targetTwohand = Go("o", new Vector3(1, 1, 1)).transform;
		// The handle is a trigger at (0, 1.5, 0.5); while it is there the left hand aims at it,
		// and once moved far away the left hand goes back to targetnormal.
		var ruchka = Go("o", new Vector3(0, 1.5f, 0.5f));
		ruchka.tag = "ruchka";
		ruchka.AddComponent<BoxCollider>().isTrigger = true;
		// The blade points down at the floor from 1 above it.
		var trail = Go("o", new Vector3(5, 1, 0)).AddComponent<LightSiber_Trail>();
		trail.transform.rotation = Quaternion.Euler(90, 0, 0);
		trail.line_Of_Lightsiber = new GameObject("line").transform;
		var panel = new GameObject("panel").AddComponent<Image>();
		var obzor = panel.gameObject.AddComponent<ObzorLightsiber>();
		obzor.anim_RUKI = anim;

		PlayerLoop.Step();
		Assert.Equal("ВКЛЮЧИТЬ", jadi.Button_Text.text);
		Assert.Equal(ruchka.transform.position, anim.GetIKPosition(AvatarIKGoal.LeftHand));
		Assert.Equal(ik.targetTwohand.position, anim.GetIKPosition(AvatarIKGoal.RightHand));
		// Pointing down from 1 above the floor top at y = 0, the line's point is expected at (5,
		// 0.1, 0).
		Near(new Vector3(5, 0.1f, 0), trail.line_Of_Lightsiber.position);
		ruchka.transform.position = new Vector3(50, 0, 50);
		PlayerLoop.Step();
		Assert.Equal(ik.targetnormal.position, anim.GetIKPosition(AvatarIKGoal.LeftHand));

		// ON lights the blade and lowers the hands; ON again puts it out.
		jadi.ON();
		PlayerLoop.Step();
		Assert.True(anim.GetBool("ON") && jadi.anim_LAZER.GetBool("ON"));
		Assert.Equal("ВЫКЛЮЧИТЬ", jadi.Button_Text.text);
		// One step after ON, HY has moved by −5 × 0.02 = −0.1.
		Assert.Equal(-5 * dt, anim.GetFloat("HY"), 4);
		jadi.ON();
		Assert.False(anim.GetBool("ON") || jadi.anim_LAZER.GetBool("ON") || jadi.LightsiberTrail.enabled);
		Assert.Equal("ВКЛЮЧИТЬ", jadi.Button_Text.text);
		// Switching on and then off plays the two clips once each, in that order.
		Assert.Equal(jadi.clips, aud.OneShots);

		// A drag of (60, 30) px on the view panel moves the hands by 1/300 a pixel; the jump takes that direction.
		obzor.OnPointerDown(At(100, 100));
		obzor.OnBeginDrag(At(100, 100));
		obzor.OnDrag(At(160, 130));
		Assert.True(anim.GetBool("ONZOR"));
		// 60 px at 1/300 a pixel is 0.2 and 30 px is 0.1.
		Assert.Equal(0.2f, anim.GetFloat("X"), 4);
		Assert.Equal(0.1f, anim.GetFloat("Y"), 4);
		var start = player.transform.position;
		jadi.Jump(0);
		obzor.OnPointerUp(At(160, 130));
		// Releasing the panel resets X, but the jump started above has already taken the
		// direction.
		Assert.Equal(0f, anim.GetFloat("X"));
		PlayerLoop.Run(5);
		// Expected move: drag direction times 11 horizontally and JumpForce vertically, over 6
		// steps of 0.02.
		Near(start + new Vector3(0.2f * 11, jadi.JumpForce, 0.1f * 11) * dt * 6, player.transform.position);
		jadi.JumpOFF();
		PlayerLoop.Run(100);
		Assert.True(jadi.isgound);
		Assert.Equal(1f, player.transform.position.y, 3);

		// Strikes: too far or from behind do nothing; from the front within 3 the dummy falls.
		var p = player.transform.position;
		// The dummy faces −z, toward the player: at 4 ahead it is out of reach, and at 2 behind
		// the player strikes its back, so neither hit changes it.
		target.transform.rotation = Quaternion.Euler(0, 180, 0);
		target.transform.position = p + new Vector3(0, 0, 4);
		jadi.Damage();
		target.transform.position = p - new Vector3(0, 0, 2);
		jadi.Damage();
		Assert.True(dummy.anim.enabled && body.isKinematic);
		target.transform.position = p + new Vector3(0, 0, 2);
		jadi.Damage();
		Assert.False(dummy.anim.enabled || body.isKinematic);
		// The released body is thrown at 3 along +z, away from the player.
		Near(new Vector3(0, 0, 3), body.velocity);

		// Flying climbs 20 a second less one frame of gravity, each frame.
		jadi.Jump(1);
		PlayerLoop.Run(5);
		Assert.True(anim.GetBool("fly"));
		Assert.Equal(p.y + 5 * (20 - jadi.Gravity * dt) * dt, player.transform.position.y, 3);
		// Jump(3) ends flight at once, clearing both the flag and the animator's fly state.
		jadi.Jump(3);
		Assert.False(jadi.FLY || anim.GetBool("fly"));
		NoExceptions();
	}
}

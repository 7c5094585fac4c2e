using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ShipTests : EngineTest
{
	[Fact]
	public void Ship()
	{
		var ship = new GameObject("ship");
		var fly = ship.AddComponent<FLY_SHIP>();
		var anim = ship.AddComponent<Animator>();
		var fire = new GameObject("fire").AddComponent<ShipShoot>();
		fire.script = fly;
		fire.PS_Shoot = new GameObject("shots").AddComponent<ParticleSystem>();
		// The steering stick: its knob (first child) stays within Range of its centre.
		var stick = new GameObject("stick", typeof(RectTransform)).AddComponent<Toush_Ship>();
		stick.transform.position = new Vector3(100, 100, 0);
		var knob = new GameObject("knob", typeof(RectTransform)).transform;
		knob.SetParent(stick.transform);
		stick.Stick = knob;
		stick.anim = anim;
		PlayerLoop.Step();

		fire.OnPointerDown(new PointerEventData(null));
		PlayerLoop.Step();
		Assert.True(fly.OpenHends && fire.PS_Shoot.isPlaying);
		fire.OnPointerUp(new PointerEventData(null));
		Assert.False(fly.OpenHends || fire.PS_Shoot.isPlaying);

		// A drag 30 right and 40 up, past Range 10, puts the knob at (6, 8); the ship's X eases toward 6/70.
		stick.OnBeginDrag(new PointerEventData(null));
		stick.OnDrag(At(130, 140));
		Assert.Equal(new Vector3(6, 8, 0), knob.localPosition);
		PlayerLoop.Step();
		Assert.Equal(6f / 70 * 0.02f * 5, anim.GetFloat("X"), 5);
		Assert.Equal(8f / 70 * 0.02f * 5, anim.GetFloat("Y"), 5);
		stick.OnPointerUp(new PointerEventData(null));
		Assert.Equal(Vector3.zero, knob.localPosition);
		Assert.True(anim.GetBool("stop"));
		Assert.False(anim.GetBool("go"));
	}
}

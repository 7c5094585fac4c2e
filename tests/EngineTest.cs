using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine stand-in's state is static, so each test starts from an empty
/// scene and a fresh persistent data folder. It also holds the scene helpers the tests share.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		PlayerLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	/// <summary>An object built inactive, as a scene holds it before it loads; Load() activates it.</summary>
	protected static T Make<T>(string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>An active object named n at world position p, under parent, tagged tag if one is given.</summary>
	protected static GameObject Go(string n, Vector3 p = default, Transform parent = null, string tag = null)
	{
		var g = new GameObject(n);
		if (tag != null) g.tag = tag;
		g.transform.parent = parent;
		g.transform.position = p;
		return g;
	}
	/// <summary>A T on a new object (named after T unless n is given).</summary>
	protected static T Add<T>(string n = null, Vector3 p = default, Transform parent = null) where T : Component { return Go(n ?? typeof(T).Name, p, parent).AddComponent<T>(); }
	protected static BoxCollider Box(Vector3 c, Vector3 size, string n = "Box") { var b = Add<BoxCollider>(n, c); b.size = size; return b; }
	/// <summary>A pool object named and tagged tag, with slots slots for copies of item.</summary>
	protected static POOLS Pool(string tag, int slots, GameObject item = null, bool decals = false)
	{
		var p = Go(tag, default, null, tag).AddComponent<POOLS>();
		p.Decals = decals; p.Bullets = new Transform[slots]; p.Bullet = item ? item.transform : null;
		return p;
	}
	protected static AudioClip[] Clips(int n) { return Enumerable.Range(0, n).Select(_ => new AudioClip()).ToArray(); }
	protected static PointerEventData At(float x, float y) { return new PointerEventData(null) { position = new Vector2(x, y) }; }
	protected static void Near(Vector3 want, Vector3 got, float e = 1e-3f) { Assert.True(Vector3.Distance(want, got) < e, want + " vs " + got); }
	/// <summary>Nothing logged an exception (nor, with errors, an error).</summary>
	protected static void NoExceptions(bool errors = false) { Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("exception") || errors && l.StartsWith("error")); }
}

public static class SceneExtensions
{
	public static T Add<T>(this GameObject g) where T : Component { return g.AddComponent<T>(); }
}

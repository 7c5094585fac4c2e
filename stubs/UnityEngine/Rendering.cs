// Stand-in for the game engine (not the engine): renderers, materials, textures, Graphics.Blit with OnRenderImage, LODs, Terrain, particles, GUI.Label.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		// Materials this renderer instantiated (or was given through material); a clone starts owning none.
		[NonSerialized] readonly HashSet<Material> owned = new HashSet<Material>(ReferenceEqualityComparer.Instance);
		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}

		/// <summary>This renderer's own copy of its first material, made on first access (a default one if it has none).</summary>
		public Material material
		{
			get { if (shared.Length == 0) shared = new Material[1]; return Instance(0); }
			set { sharedMaterial = value; if (value != null) owned.Add(value); }
		}
		Material Instance(int i)
		{
			var m = shared[i];
			if (m != null && owned.Contains(m)) return m;
			m = m == null ? new Material((Shader)null) { name = "Default-Material (Instance)" } : new Material(m) { name = m.name + " (Instance)" };
			owned.Add(m);
			return shared[i] = m;
		}

		/// <summary>World bounds: the mesh's local bounds (a unit cube if there is no mesh with bounds) through the transform.</summary>
		public Bounds bounds
		{
			get
			{
				var local = new Bounds(Vector3.zero, Vector3.one);
				var filter = GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null && filter.sharedMesh.bounds.size != Vector3.zero) local = filter.sharedMesh.bounds;
				Vector3 c = local.center, e = local.extents;
				var world = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = { Vector3.zero, Vector3.forward };
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
		public Vector3 GetPosition(int index) { return index >= 0 && index < positions.Length ? positions[index] : Vector3.zero; }
		[Obsolete("Use startColor, endColor")] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// The mesh getter returns the shared mesh itself; in Unity, reading mesh makes this filter
		/// its own copy of the shared mesh on first access.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	/// <summary>Shader values are kept per property name; colours and vectors share one store, as in the engine.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var p in source.floats) floats[p.Key] = p.Value;
			foreach (var p in source.vectors) vectors[p.Key] = p.Value;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
		}
		public Shader shader { get; set; }

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out var v) ? v : Vector4.zero; }
		public void SetColor(string name, Color value) { vectors[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out var v) ? v : Vector2.zero; }
	}

	public sealed class Shader : Object
	{
		internal static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader() { }
		/// <summary>Every shader name is found (the same Shader object for the same name).</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			// Any non-null name gets a Shader, made on first request and reused after that; in
			// Unity, Find returns null when no shader has that name.
			if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public int depth { get; set; }
	}
	public class Sprite : Object { }

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	/// <summary>No pixels: a blit is only recorded (count and the last one's arguments).</summary>
	public static class Graphics
	{
		public static int BlitCount { get; private set; }
		public static Texture LastBlitSource { get; private set; }
		public static RenderTexture LastBlitDest { get; private set; }
		public static Material LastBlitMaterial { get; private set; }
		public static int LastBlitPass { get; private set; }
		public static void Blit(Texture source, RenderTexture dest) { Record(source, dest, null, -1); }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { Record(source, dest, mat, pass); }
		static void Record(Texture source, RenderTexture dest, Material mat, int pass)
		{
			BlitCount++;
			LastBlitSource = source;
			LastBlitDest = dest;
			LastBlitMaterial = mat;
			LastBlitPass = pass;
		}
		internal static void Reset() { BlitCount = 0; LastBlitSource = null; LastBlitDest = null; LastBlitMaterial = null; LastBlitPass = 0; }
	}

	public struct LOD
	{
		public float screenRelativeTransitionHeight;
		public Renderer[] renderers;
		public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
		{
			this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
			this.renderers = renderers;
		}
	}

	public class LODGroup : Component
	{
		LOD[] lods = new LOD[0];
		public float size { get; set; } = 1f;
		public Vector3 localReferencePoint { get; set; }
		[field: NonSerialized] public int RecalculateBoundsCount { get; private set; }
		/// <summary>Keeps a copy of the levels (and of their renderer lists), as the engine does.</summary>
		public void SetLODs(LOD[] value)
		{
			lods = (value ?? new LOD[0]).Select(l => new LOD(l.screenRelativeTransitionHeight, (Renderer[])l.renderers?.Clone())).ToArray();
		}
		public LOD[] GetLODs() { return lods.Select(l => new LOD(l.screenRelativeTransitionHeight, (Renderer[])l.renderers?.Clone())).ToArray(); }
		/// <summary>Fits size and localReferencePoint to the world bounds of all the levels' renderers.</summary>
		public void RecalculateBounds()
		{
			RecalculateBoundsCount++;
			Bounds? all = null;
			foreach (var r in lods.Where(l => l.renderers != null).SelectMany(l => l.renderers))
			{
				if (r == null) continue;
				var b = r.bounds;
				if (all.HasValue) { var a = all.Value; a.Encapsulate(b); all = a; } else all = b;
			}
			if (!all.HasValue) return;
			Vector3 s = all.Value.size, ls = transform.lossyScale;
			float scale = Mathf.Max(Mathf.Abs(ls.x), Mathf.Max(Mathf.Abs(ls.y), Mathf.Abs(ls.z)));
			localReferencePoint = transform.InverseTransformPoint(all.Value.center);
			size = Mathf.Max(s.x, Mathf.Max(s.y, s.z)) / (scale > 0f ? scale : 1f);
		}
	}

	public class Terrain : Behaviour
	{
		public float heightmapPixelError { get; set; } = 5f;
		public float basemapDistance { get; set; } = 1000f;
		public float detailObjectDistance { get; set; } = 80f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		[field: NonSerialized] public int PlayCount { get; private set; }
		public void Play() { Play(true); }
		/// <summary>
		/// Play only sets the flag and raises PlayCount on this system and, when asked, on its
		/// child systems; unlike Unity, no particles are emitted.
		/// </summary>
		public void Play(bool withChildren) { foreach (var ps in Family(withChildren)) { ps.isPlaying = true; ps.PlayCount++; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var ps in Family(withChildren)) ps.isPlaying = false; }
		IEnumerable<ParticleSystem> Family(bool withChildren)
		{
			yield return this;
			if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) yield return ps;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter }
	public class GUIStyleState { public Color textColor { get; set; } = Color.black; }
	public class GUIStyle
	{
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}
	public class GUIContent
	{
		public string text { get; set; } = "";
		public GUIContent(string text) { this.text = text; }
	}

	public class GUI
	{
		/// <summary>The labels drawn in the last OnGUI pass (cleared as each pass starts).</summary>
		public static readonly List<(Rect position, string text, GUIStyle style)> Labels = new List<(Rect, string, GUIStyle)>();
		/// <summary>
		/// Nothing is drawn: only the rectangle, text and style are recorded, while Unity draws the
		/// label on screen.
		/// </summary>
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Labels.Add((position, content?.text, style)); }
	}

	/// <summary>The end-of-frame rendering work: image effects (OnRenderImage) on enabled cameras, and the GUI pass start.</summary>
	static class RenderingLoop
	{
		static readonly Dictionary<Type, MethodInfo> renderImage = new Dictionary<Type, MethodInfo>();

#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void Register()
#pragma warning restore CA2255
		{
			PlayerLoop.endOfFrameSteps.Add(RenderCameras);
			PlayerLoop.endOfFrameSteps.Add(() => GUI.Labels.Clear());
			PlayerLoop.OnReset += () => { Graphics.Reset(); GUI.Labels.Clear(); Shader.found.Clear(); };
		}

		static MethodInfo OnRenderImage(Type type)
		{
			if (renderImage.TryGetValue(type, out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == "OnRenderImage" && x.GetParameters().Length == 2);
			return renderImage[type] = m;
		}

		/// <summary>Each enabled camera's image effects run in component order, each one's destination the next one's source.</summary>
		static void RenderCameras()
		{
			foreach (var cam in Scene.Behaviours().Where(b => b is Camera && b.enabled).ToList())
			{
				if (cam.destroyed || !cam.gameObject.activeInHierarchy) continue;
				var effects = cam.gameObject.components.OfType<MonoBehaviour>().Where(m => OnRenderImage(m.GetType()) != null).ToList();
				if (effects.Count == 0) continue;
				// The source has the screen's size but holds no camera image, and each effect gets
				// a new, empty destination texture, so effects can only be checked through what
				// they pass to Graphics.
				var source = new RenderTexture(Screen.width, Screen.height, 24);
				foreach (var fx in effects)
				{
					if (fx.destroyed || !fx.awoken || !fx.started || !fx.enabled || !fx.gameObject.activeInHierarchy) continue;
					var dest = new RenderTexture(Screen.width, Screen.height, 24);
					try { OnRenderImage(fx.GetType()).Invoke(fx, new object[] { source, dest }); }
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
					source = dest;
				}
			}
		}
	}
}

namespace UnityEngine.Experimental.Rendering.LightweightPipeline
{
	public class LightweightPipelineAsset : Object
	{
		public float renderScale { get; set; } = 1f;
	}
}

// Stand-in for the game engine (not the engine): Application, PlayerPrefs, JsonUtility, Screen, Display, QualitySettings, scene load requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Unity derives this folder from the company and product names, but here it defaults to a
		/// temporary folder for each process.
		/// </summary>
		static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
		static Application() { PlayerLoop.OnReset += () => { OpenedURLs.Clear(); targetFrameRate = -1; }; }

		/// <summary>The host sets this folder (stand-in setter); it is created when read.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Stand-in readback: every URL opened, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>
		/// Nothing is opened; the URL is only recorded, while Unity hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); }

		/// <summary>Stand-in readback: the last scene requested by LoadLevel or SceneManager, -1 if none.</summary>
		public static int RequestedScene { get { return SceneManagement.SceneManager.RequestedScene; } }
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index) { SceneManagement.SceneManager.Request(index); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		};
		static Store store;
		static string loadedFrom;
		// A reset is a new start: the values are read again from the file, which stays.
		static PlayerPrefs() { PlayerLoop.OnReset += () => { store = null; loadedFrom = null; }; }

		/// <summary>Stand-in readback: the file the values persist to.</summary>
		public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				var file = FilePath;
				if (store == null || loadedFrom != file)
				{
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options) ?? new Store() : new Store();
					loadedFrom = file;
				}
				return store;
			}
		}

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			var d = Data;
			d.ints.Remove(key); d.floats.Remove(key); d.strings.Remove(key);
			into[key] = value;
			// Every set writes the whole store to the file at once, while Unity keeps changes in
			// memory until Save is called or the application quits.
			Save();
		}
		public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
		public static void SetString(string key, string value) { Set(Data.strings, key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options)); }
	}

	/// <summary>As the engine: public fields (and [SerializeField] private ones) are written; properties are not.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions compact = Options(false), pretty = Options(true);
		static JsonSerializerOptions Options(bool indented)
		{
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(FieldsOnly);
			return new JsonSerializerOptions
			{
				IncludeFields = true, IgnoreReadOnlyFields = true, WriteIndented = indented, IndentSize = 4,
				Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
				NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals, TypeInfoResolver = resolver,
			};
		}

		static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (int i = info.Properties.Count - 1; i >= 0; i--)
				if (!(info.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute)))
					info.Properties.RemoveAt(i);
			if (info.Type.IsValueType) return;
			if (info.CreateObject == null && !info.Type.IsAbstract && info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
				info.CreateObject = () => Activator.CreateInstance(info.Type, true);
			for (var t = info.Type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					if (System.Linq.Enumerable.Any(info.Properties, p => p.Name == f.Name)) continue;
					var field = f;
					var p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
					p.Get = o => field.GetValue(o);
					p.Set = (o, v) => field.SetValue(o, v);
					info.Properties.Add(p);
				}
		}

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
		}
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, compact); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		/// <summary>Stand-in: the size every run starts with.</summary>
		public const int DefaultWidth = 1280, DefaultHeight = 800;
		static Resolution[] list;
		static Screen() { Defaults(); PlayerLoop.OnReset += Defaults; }
		static void Defaults()
		{
			width = DefaultWidth; height = DefaultHeight; fullScreen = true;
			list = new[] { Res(800, 600), Res(1280, 720), Res(1280, 800), Res(1920, 1080) };
		}
		static Resolution Res(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		/// <summary>The supported sizes; the setter is the host's (stand-in only).</summary>
		public static Resolution[] resolutions { get { return (Resolution[])list.Clone(); } set { list = (Resolution[])(value ?? new Resolution[0]).Clone(); } }
		public static Resolution currentResolution { get { return Res(width, height); } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The new size takes effect at once, while Unity applies a resolution change only
			// after the current frame ends.
			Screen.width = width; Screen.height = height; fullScreen = fullscreen;
		}
	}

	public class Display
	{
		static readonly Display mainDisplay = new Display();
		static Display() { PlayerLoop.OnReset += () => mainDisplay.SetRenderingResolution(mainDisplay.systemWidth, mainDisplay.systemHeight); }
		Display() { renderingWidth = systemWidth; renderingHeight = systemHeight; }

		public static Display main { get { return mainDisplay; } }
		/// <summary>
		/// The size is fixed to the screen's start size, while Unity reports the display's native
		/// resolution.
		/// </summary>
		public int systemWidth { get { return Screen.DefaultWidth; } }
		public int systemHeight { get { return Screen.DefaultHeight; } }
		public int renderingWidth { get; private set; }
		public int renderingHeight { get; private set; }
		public void SetRenderingResolution(int w, int h) { renderingWidth = w; renderingHeight = h; }
	}

	public static class QualitySettings
	{
		static readonly string[] levels = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int level = levels.Length - 1;
		static QualitySettings() { PlayerLoop.OnReset += () => level = levels.Length - 1; }

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		/// <summary>
		/// applyExpensiveChanges is ignored and only the clamped index is stored; in Unity that
		/// argument decides whether expensive changes such as anti-aliasing are applied.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, levels.Length - 1); }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scene loads are requested, not performed: an async load's progress rises by ProgressPerFrame each frame until done.</summary>
	public static class SceneManager
	{
		public const float ProgressPerFrame = 0.25f;
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static SceneManager()
		{
			PlayerLoop.endOfFrameSteps.Add(Advance);
			PlayerLoop.OnReset += () => { loading.Clear(); RequestedScene = -1; };
		}

		/// <summary>Stand-in readback: the last scene requested (build index), -1 if none.</summary>
		public static int RequestedScene { get; private set; } = -1;
		internal static void Request(int sceneBuildIndex) { RequestedScene = sceneBuildIndex; }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Request(sceneBuildIndex);
			var op = new AsyncOperation();
			loading.Add(op);
			return op;
		}

		static void Advance()
		{
			foreach (var op in loading.ToArray())
			{
				op.progress = Mathf.Min(1f, op.progress + ProgressPerFrame);
				if (op.progress >= 1f) { op.isDone = true; loading.Remove(op); }
			}
		}
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine stand-in's state is static, so each test starts from an empty
/// scene and a fresh persistent data folder.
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
}

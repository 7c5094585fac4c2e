// Stand-in for the game engine (not the engine): Animator (parameters, states, layer weights, IK goals kept) and legacy Animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }

	public class Avatar : Object { }
	public class AnimationClip : Object { }

	/// <summary>No controller runs: parameters, played states and weights are only kept, for a host to read back.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
		[NonSerialized] public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
		[NonSerialized] public readonly Dictionary<string, int> Ints = new Dictionary<string, int>();
		/// <summary>Triggers set and not yet reset (no transition consumes them here).</summary>
		[NonSerialized] public readonly HashSet<string> Triggers = new HashSet<string>();
		/// <summary>Every state passed to Play or CrossFade, in order.</summary>
		[NonSerialized] public readonly List<string> Played = new List<string>();
		[NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();
		[NonSerialized] readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		[NonSerialized] readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
		[NonSerialized] readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();

		public bool applyRootMotion { get; set; }
		public Avatar avatar { get; set; }

		/// <summary>As in the engine, a destroyed animator refuses to be driven.</summary>
		void Alive() { if (destroyed) throw new MissingReferenceException("The object of type 'Animator' has been destroyed but you are still trying to access it."); }
		public void SetFloat(string name, float value) { Alive(); Floats[name] = value; }
		public float GetFloat(string name) { return Floats.TryGetValue(name, out var v) ? v : 0f; }
		public void SetBool(string name, bool value) { Alive(); Bools[name] = value; }
		public bool GetBool(string name) { return Bools.TryGetValue(name, out var v) ? v : Triggers.Contains(name); }
		public void SetInteger(string name, int value) { Alive(); Ints[name] = value; }
		public int GetInteger(string name) { return Ints.TryGetValue(name, out var v) ? v : 0; }
		public void SetTrigger(string name) { Triggers.Add(name); }
		public void ResetTrigger(string name) { Triggers.Remove(name); }

		/// <summary>Layer -1 (the engine's "first layer that has the state") is taken as the base layer.</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Alive(); Enter(stateName, layer); }
		void Enter(string stateName, int layer)
		{
			states[Math.Max(layer, 0)] = stateName;
			Played.Add(stateName);
		}
		/// <summary>Stand-in helper: the state last played on the layer, or null.</summary>
		public string GetCurrentStateName(int layer = 0) { return states.TryGetValue(layer, out var s) ? s : null; }

		public void SetLayerWeight(int layerIndex, float weight) { Alive(); layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions.TryGetValue(goal, out var p) ? p : Vector3.zero; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[goal] = Mathf.Clamp01(value); }

		/// <summary>The IK pass: each frame after LateUpdate every enabled animator sends OnAnimatorIK(0) to the started, enabled scripts on its object.</summary>
#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void RegisterIKPass()
#pragma warning restore CA2255
		{
			PlayerLoop.endOfFrameSteps.Add(() =>
			{
				foreach (var animator in Scene.Behaviours().OfType<Animator>().Where(a => a.enabled).ToList())
					foreach (var mb in animator.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (!mb.destroyed && mb.started && mb.enabled && !animator.destroyed && mb.gameObject.activeInHierarchy)
							Scene.Call(mb, "OnAnimatorIK", 0);
			});
		}
	}

	/// <summary>The legacy animation component: what is played is kept; clips have no length here, so they play until stopped.</summary>
	public class Animation : Behaviour
	{
		[NonSerialized] public readonly List<string> Played = new List<string>();
		[NonSerialized] string current;
		public AnimationClip clip { get; set; }
		[field: NonSerialized] public bool isPlaying { get; private set; }
		/// <summary>Plays the default clip; false if there is none.</summary>
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			current = animation;
			isPlaying = true;
			Played.Add(animation);
			return true;
		}
		public bool IsPlaying(string name) { return isPlaying && current == name; }
	}
}

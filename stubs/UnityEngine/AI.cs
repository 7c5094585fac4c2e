// Stand-in for the game engine (not the engine): NavMeshAgent walking straight to its destination, NavMeshObstacle.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		static NavMeshAgent() { Physics.Register(); }
		Vector3 target;
		bool hasTarget;

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool isStopped { get; set; }
		public bool updateRotation { get; set; } = true;
		public Vector3 velocity { get; set; }

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
				return false;
			}
			this.target = target;
			hasTarget = true;
			return true;
		}

		public void Move(Vector3 offset)
		{
			if (isActiveAndEnabled) transform.position += offset;
		}

		/// <summary>Run by the physics step each frame, after rigidbodies.</summary>
		internal static void StepAll(float dt)
		{
			foreach (var b in Scene.Behaviours())
				if (b is NavMeshAgent agent && agent.enabled) agent.Walk(dt);
		}

		/// <summary>
		/// Walks straight at the destination with no path search, unlike Unity, whose agent follows
		/// a path planned on the baked NavMesh.
		/// </summary>
		void Walk(float dt)
		{
			if (!hasTarget || isStopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = target - pos;
			float step = Mathf.Min(speed * dt, to.magnitude - stoppingDistance);
			if (step <= 0f || dt <= 0f) { velocity = Vector3.zero; return; }
			Vector3 motion = to.normalized * step;
			transform.position = pos + motion;
			velocity = motion / dt;
			var facing = new Vector3(motion.x, 0f, motion.z);
			if (updateRotation && facing.sqrMagnitude > 1e-12f) transform.rotation = Quaternion.LookRotation(facing);
		}
	}

	public class NavMeshObstacle : Behaviour
	{
	}
}

// Stands in for the Unity engine: navigation on flat ground that is walkable everywhere (agents walk straight to their destination).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves each enabled agent in a straight line toward its destination at full speed on every
	/// step, and accepts any sampled position as lying on the mesh.
	/// </summary>
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
	}

	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// Always succeeds at the source point in this stub, ignoring maxDistance and areaMask,
			// unlike Unity, which returns false when no mesh lies within maxDistance.
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
		bool hasDest, stopped;
		Vector3 dest;
		public NavMeshAgent() { agents.Add(this); }

		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		public float angularSpeed { get; set; } = 120f;
		public float radius { get; set; } = 0.5f;
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public int walkableMask { get; set; } = -1;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public Vector3 velocity { get; set; }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public Vector3 destination { get { return hasDest ? dest : transform.position; } set { SetDestination(value); } }
		public float remainingDistance { get { return hasDest ? Vector3.Distance(transform.position, dest) : 0f; } }

		public bool SetDestination(Vector3 target) { dest = target; hasDest = true; stopped = false; return true; }
		public void ResetPath() { hasDest = false; velocity = Vector3.zero; }
		public void Stop() { stopped = true; velocity = Vector3.zero; }

		internal static void StepAll(float dt)
		{
			agents.RemoveAll(a => a.destroyed);
			foreach (NavMeshAgent a in agents.ToArray())
				if (a.enabled && a.gameObject.activeInHierarchy && a.hasDest && !a.stopped) a.Step(dt);
		}

		void Step(float dt)
		{
			Vector3 p = transform.position, to = dest - p;
			float d = to.magnitude;
			if (d <= 0.0001f) { hasDest = false; velocity = Vector3.zero; return; }
			// Moves at a constant speed, ignoring acceleration and angularSpeed, unlike Unity's
			// agent, which speeds up and turns gradually.
			Vector3 next = Vector3.MoveTowards(p, dest, speed * dt);
			velocity = dt > 0f ? (next - p) / dt : Vector3.zero;
			transform.position = next;
			if (new Vector3(to.x, 0, to.z).sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			if (Vector3.Distance(next, dest) <= 0.0001f) hasDest = false;
		}
	}
}

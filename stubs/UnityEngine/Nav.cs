// Stands in for the Unity engine: navigation on flat ground that is walkable everywhere (agents walk straight to their destination).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public int mask { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, mask = areaMask, hit = true };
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
		public float height { get; set; } = 2f;
		public float stoppingDistance { get; set; }
		public float baseOffset { get; set; }
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public bool autoBraking { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public int avoidancePriority { get; set; } = 50;
		public int walkableMask { get; set; } = -1;
		public int areaMask { get { return walkableMask; } set { walkableMask = value; } }
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public Vector3 velocity { get; set; }
		public bool hasPath { get { return hasDest; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public Vector3 destination { get { return hasDest ? dest : transform.position; } set { SetDestination(value); } }
		public Vector3 nextPosition { get { return transform.position; } set { } }
		public Vector3 steeringTarget { get { return destination; } }
		public float remainingDistance { get { return hasDest ? Vector3.Distance(transform.position, dest) : 0f; } }

		public bool SetDestination(Vector3 target) { dest = target; hasDest = true; stopped = false; return true; }
		public void ResetPath() { hasDest = false; velocity = Vector3.zero; }
		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { stopped = false; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasDest = false; return true; }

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
			if (d <= Mathf.Max(stoppingDistance, 0.0001f)) { if (d <= 0.0001f) hasDest = false; velocity = Vector3.zero; return; }
			Vector3 next = Vector3.MoveTowards(p, dest, speed * dt);
			velocity = dt > 0f ? (next - p) / dt : Vector3.zero;
			if (updatePosition) transform.position = next;
			if (updateRotation && new Vector3(to.x, 0, to.z).sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			if (Vector3.Distance(next, dest) <= 0.0001f) hasDest = false;
		}
	}
}

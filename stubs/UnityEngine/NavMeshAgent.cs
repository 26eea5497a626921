// Stand-in for Unity 5.4's NavMeshAgent: no navmesh, straight line to the destination; not Unity's code.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool updatePosition = true, updateRotation = true;
		[SerializeField] Vector3 dest;
		[SerializeField] bool hasPath;

		public Vector3 destination { get { return hasPath ? dest : transform.position; } set { dest = value; hasPath = true; } }
		/// <summary>
		/// Always true here, while Unity returns false when the destination request fails.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }
		public Vector3 desiredVelocity
		{
			get
			{
				Vector3 d = destination - transform.position;
				float m = d.magnitude, dt = Time.deltaTime;
				return m <= 0f ? Vector3.zero : d / m * (dt > 0f ? Mathf.Min(speed, m / dt) : speed);
			}
		}
	}
}

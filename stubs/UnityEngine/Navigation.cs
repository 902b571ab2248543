// Stand-in for the Unity engine's navigation (UnityEngine.AI): no baked mesh; a NavMeshAgent walks
// straight to its destination at its speed each frame, and NavMesh.SamplePosition gives the point on
// the host's flat ground (the plane y = 0) straight below or above it.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            float distance = System.Math.Abs(sourcePosition.y);
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z), distance = distance, hit = distance <= maxDistance };
            return hit.hit;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updateRotation = true;
        public bool isStopped;
        public bool pathPending => false;
        Vector3? target;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => SetDestination(value);
        }
        public float remainingDistance => target.HasValue ? Vector3.Distance(transform.position, target.Value) : 0f;

        public bool SetDestination(Vector3 point)
        {
            target = point;
            return true;
        }
        public void ResetPath() { target = null; velocity = Vector3.zero; }
        public bool Warp(Vector3 position)
        {
            transform.position = position;
            target = null;
            velocity = Vector3.zero;
            return true;
        }

        /// <summary>Moved by the engine each frame, before the scripts' Update.</summary>
        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (!target.HasValue || isStopped || !enabled || !gameObject.activeInHierarchy) return;
            Vector3 to = target.Value - transform.position;
            if (to.magnitude <= stoppingDistance) return;
            Vector3 next = Vector3.MoveTowards(transform.position, target.Value, speed * dt);
            if (dt > 0) velocity = (next - transform.position) / dt;
            if (updateRotation && new Vector3(to.x, 0, to.z).sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
            transform.position = next;
        }
    }
}

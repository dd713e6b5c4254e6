// Engine stand-in: UnityEngine.AI (an agent walks straight to its destination; every point is on the mesh).
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public static class NavMesh
    {
        /// <summary>
        /// Ignores areaMask and any mesh: every call gives a complete two-corner straight path and
        /// returns true, whereas Unity plans over the baked NavMesh and can give a partial or
        /// invalid path or false.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath, m_Ticking;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public int areaMask { get; set; } = -1;
        public bool isOnNavMesh => isActiveAndEnabled;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => m_Destination; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target;
            m_HasPath = true;
            if (!m_Ticking)
            {
                m_Ticking = true;
                PlayerLoop.Tick(Step);
            }
            return true;
        }

        bool Step()
        {
            if (m_Destroyed || !m_HasPath) { m_Ticking = false; velocity = Vector3.zero; return false; }
            if (isStopped || !isActiveAndEnabled) return true;
            var pos = transform.position;
            var to = m_Destination - pos;
            if (to.magnitude <= Math.Max(stoppingDistance, 0.001f)) { m_HasPath = autoBraking ? false : m_HasPath; velocity = Vector3.zero; m_Ticking = m_HasPath; return m_HasPath; }
            // The agent slides straight at full speed, ignoring acceleration and obstacles, unlike
            // Unity's agent, which follows its path and accelerates.
            var next = Vector3.MoveTowards(pos, m_Destination, speed * Time.deltaTime);
            velocity = Time.deltaTime > 0 ? (next - pos) / Time.deltaTime : Vector3.zero;
            if (updatePosition) transform.position = next;
            if (updateRotation && new Vector3(to.x, 0, to.z) != Vector3.zero) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
            return true;
        }

        public void ResetPath() { m_HasPath = false; velocity = Vector3.zero; }
        public void Stop() => isStopped = true;
        public void Move(Vector3 offset) => transform.position += offset;
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, path);
    }
}

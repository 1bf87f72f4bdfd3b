// Stands in for Unity's value types: Ray (origin and normalised direction).
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_from;
        private Vector3 m_dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_from = origin;
            m_dir = direction.normalized;
        }

        public Vector3 origin { get { return m_from; } }
        public Vector3 direction { get { return m_dir; } }
    }
}

// Stands in for Unity's value types: Bounds (an axis-aligned box by centre and size).
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_min;
        private Vector3 m_max;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_min = center - size * 0.5f;
            m_max = center + size * 0.5f;
        }

        public Vector3 size { get { return m_max - m_min; } }
        public Vector3 min { get { return m_min; } }
        public Vector3 max { get { return m_max; } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_min = min;
            m_max = max;
        }
    }
}

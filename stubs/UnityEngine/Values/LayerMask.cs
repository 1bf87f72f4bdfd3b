// Stands in for Unity's value types: LayerMask (a layer bit mask; layer names are Unity's built-in ones).
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; a project's own layer names are not known here.
        private static readonly string[] s_layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_layerNames.Length; i++)
            {
                if (s_layerNames[i] != "" && s_layerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_layerNames.Length ? s_layerNames[layer] : "";
        }
    }
}

// Stands in for Unity's value types: LayerMask (layer names; only Unity's built-in ones are known).
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; a project's own layer names are not known here.
        private static readonly string[] s_layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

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
    }
}

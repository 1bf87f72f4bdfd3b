using UnityEngine;

/// <summary>
/// Root of one map piece under the SceneController; its elements are its children.
/// </summary>
public class MapElement : MonoBehaviour
{
    /// <summary>
    /// Position of the piece in the built map, 0 for the first one.
    /// </summary>
    public int m_Index;
}

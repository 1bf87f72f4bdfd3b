using UnityEngine;

/// <summary>
/// Base of every map element (cannon, obstacle, background, group). A map piece writes each
/// element as its type, model name, transform and tween data; SceneController reads them back.
/// </summary>
public abstract class ElementObject : MonoBehaviour
{
    /// <summary>
    /// Index of the element inside its map piece, read by GetNextCannon and kept as the current
    /// cannon id.
    /// </summary>
    public int m_index;

    public abstract ElementObjectType GetElementType();

    public abstract int GetSubType();

    /// <summary>
    /// Prefab name of the element; SceneController names each instance after its model.
    /// </summary>
    public virtual string GetModelName()
    {
        return gameObject.name;
    }

    public virtual string WritePosition()
    {
        return string.Empty;
    }

    public virtual string WriteRotation()
    {
        return string.Empty;
    }

    public virtual string WriteScale()
    {
        return string.Empty;
    }

    /// <summary>
    /// Called before the element leaves the scene.
    /// </summary>
    public virtual void OnRecovery()
    {
    }

    /// <summary>
    /// Called when the element is placed from map data, before its tweens are applied.
    /// </summary>
    public virtual void OnReset()
    {
    }

    /// <summary>
    /// Pool name of the effect shown when the element is smashed.
    /// </summary>
    public string GetBoxEffect()
    {
        return "Effect_Box01";
    }
}

using UnityEngine;

/// <summary>
/// A view a tutorial can point into: the tutorial looks its target objects up under ViewRootObj.
/// </summary>
public interface ITutorialView
{
    GameObject ViewRootObj { get; }
}

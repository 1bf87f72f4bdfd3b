using UnityEngine;

/// <summary>
/// A view module, kept by ZViewSystemManager under its name.
/// </summary>
public interface IZViewInterface
{
    // window name
    string GetName();

    // builds or finds the window, returns its root
    GameObject ViewInit();

    // the window was opened (it is already marked open and active)
    void ViewOpen();

    // the window is being closed
    void ViewClose();

    // the window is destroyed
    void ViewDestory();

    // registers the window's ZEventManager events
    void RegisterEvents(ZEventManager eventSystem);
}

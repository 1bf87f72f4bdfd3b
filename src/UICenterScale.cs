using UnityEngine;

/// <summary>
/// Sits beside a UICenterOnChild and passes on the child it centres to onCenter.
/// </summary>
public class UICenterScale : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    void Awake()
    {
        GetComponent<UICenterOnChild>().onCenter += OnCenter;
    }

    private void OnCenter(GameObject centeredObject)
    {
        if (onCenter != null)
        {
            onCenter(centeredObject);
        }
    }
}

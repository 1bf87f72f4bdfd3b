using UnityEngine;

/// <summary>
/// Loop effect of the shield. Init shows it on the role with its xiaoshi (fading) child hidden;
/// SetEffect places the detached effect at the role and points it along dir after a crash.
/// </summary>
public class Effect_Shield : MonoBehaviour
{
    public void Init()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.Find("xiaoshi").gameObject.SetActive(false);
    }

    public void SetEffect(Transform role, Vector3 dir)
    {
        transform.position = role.position;
        transform.up = dir;
    }
}

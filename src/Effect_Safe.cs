using UnityEngine;

/// <summary>
/// Base effect of a safe cannon (NewCannon buff), spawned under the barrel. Its Animator plays
/// load / emission when the role enters or leaves, and show when the buff appears.
/// </summary>
public class Effect_Safe : MonoBehaviour
{
    private Animator m_animator;

    public void OnInitSafe(bool play)
    {
        m_animator = GetComponentInChildren<Animator>();
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        if (play)
        {
            PlayAni();
        }
        else
        {
            m_animator.Play("idle", 0, 0);
        }
    }

    public void PlayLoad()
    {
        m_animator.Play("load", 0, 0);
    }

    public void PlayEmission()
    {
        m_animator.Play("emission", 0, 0);
    }

    public void PlayAni()
    {
        m_animator.Play("show", 0, 0);
    }

    public void OnRecovery()
    {
        m_animator.Play("idle", 0, 0);
    }
}

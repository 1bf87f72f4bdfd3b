/*
 * Provides a reflecting block that bounces the player's heading and plays a short animation.
 * DoReflect mirrors the player's up vector across the normal returned by GetRight, and PlayReflex
 * restarts the breath clip at double speed. OnEnable finds the Animator when it is unassigned and
 * resizes the first BoxCollider. OnDisable plays idle, and both OnDisable and OnRecovery destroy
 * the helper objects that CreateEmpty makes.
 */
using System.Collections;
using UnityEngine;

public class ObstacleReflex : ObstacleBase
{
    public ReflexType refType = ReflexType.h;
    public Animator animator;

    private Transform playerTrans;
    private Transform emptyPointObj;
    private Transform dirReflexObj;

    public override int GetSubType()
    {
        return 0;
    }
    protected string GetModelNameUnity()
    {
        SkinnedMeshRenderer skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // Only a first skinned mesh named "zhuan01" yields a name; otherwise the empty string is
        // returned.
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.sharedMesh.name.Equals("zhuan01"))
        { 
            return "ObstacleReflex";
        }
        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void OnCollisionRegister(Collision collision)
    {
    }

    IEnumerator YieldCloseAni()
    { 
        yield return new WaitForSeconds(0.5f);
        animator.enabled = false;
        animator.Play("idle");
    }

    public void PlayReflex()
    {
        if (animator != null)
        {
            animator.speed = 2;
            // Layer 0 at normalized time 0 restarts the clip even while it is already playing.
            animator.Play("breath", 0, 0);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (animator != null) { 
            animator.Play("idle");
        }
        DestoryEmpty();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        if (animator == null)
        {
            animator = transform.GetComponentInChildren<Animator>();
        }
        // Requires an Animator somewhere in the children, because the field is used without a null
        // check.
        animator.enabled = true;
        ChangeCollidersScale();
    }

    public override void OnRecovery()
    {
        base.OnRecovery();
        DestoryEmpty();
    }

    void CreateEmpty()
    {
        if (emptyPointObj == null)
        {
            emptyPointObj = new GameObject("emptyPointObj").transform;
            emptyPointObj.parent = this.transform;
        }
        
        if (dirReflexObj == null) {
            dirReflexObj = new GameObject("dirReflexObj").transform;
            dirReflexObj.parent = this.transform;
        }
    }

    void DestoryEmpty()
    {
        // Destroy takes effect at the end of the frame, after which Unity's == null is true, so a
        // later CreateEmpty builds both objects again.
        if (emptyPointObj != null)
        {
            Destroy(emptyPointObj.gameObject);
        }

        if (dirReflexObj != null)
        {
            Destroy(dirReflexObj.gameObject);
        }
    }

    public void ChangeCollidersScale()
    {
        BoxCollider collider = GetComponentInChildren<BoxCollider>();
        collider.size = new Vector3(1.01f, 1.01f, 1.01f); //上至1.01
    }

    public void DoReflect()
    {
        Debug.Log("DoReflect");
        // Vector3.Reflect with normal (1,0,0) negates the x component, so an up vector of (0.6,
        // 0.8, 0) becomes (-0.6, 0.8, 0).
        PlayerController.instance.transform.up = Vector3.Reflect(PlayerController.instance.transform.up, GetRight(transform.position));
        
    }

    public Vector3 GetRight(Vector3 mPosition)
    {
        // Returns world right for any position; the argument is not read.
        return Vector3.right;
    }
}

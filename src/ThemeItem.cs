/*
 * Inspector-filled references for one theme entry: icon, name, lock state, action buttons and an
 * effect anchor.
 */
using UnityEngine;

public class ThemeItem : MonoBehaviour
{
    public UISprite icon;
    public UITexture texture;
    public UILabel nameLabel;
    public GameObject lockObj;
    public GameObject unlockObj;
    public UIButton useBtn;
    public UIButton tryOneBtn;
    public UIButton unlockBtn;
    public UILabel unlockCostLabel;
    public UIButton selectBtn;
    public UIButton unSelectBtn;
    public Transform eff_parent;
    /// <summary>
    /// Hidden from the inspector, so it is meant to be assigned in code, under eff_parent.
    /// </summary>
    [HideInInspector]
    public GameObject eff_;
}

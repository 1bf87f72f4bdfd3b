/*
 * References of one slot in the main screen's chest bar: its button, icon, countdown and cost
 * labels, and the objects for its locked, timing and opening states.
 */
using UnityEngine;

// 主界面宝箱栏的一个格子
public class BoxColumnItem : MonoBehaviour
{
    public int boxID;
    public UIButton btn;
    public GameObject info;
    public GameObject arrowPrompt;
    public GameObject boxState;
    public UITexture iconTex;
    public GameObject icon;                 //飞来的宝箱图放在这里
    public UILabel CDLabel;
    public UILabel costLabel;
    public GameObject EffOpening;
    public UILabel lockTimeLabel;
    public GameObject openObj;
    public GameObject lockObj;
    public GameObject timingObj;
    public GameObject arrowLabelLocked;
    public GameObject arrowLabelUnlocked;
}

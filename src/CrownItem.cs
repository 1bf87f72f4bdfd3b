/*
 * One crown slot: SetItemActivity shows exactly one of its active and inactive objects.
 */
using UnityEngine;

// 关卡皇冠（准备界面里显示本关已获得的皇冠）
public class CrownItem : MonoBehaviour
{
    public GameObject activeObj;
    public GameObject inactiveObj;

    public void SetItemActivity(bool active, LocalModels.Bean.Cannon_level data)
    {
        activeObj.SetActive(active);
        inactiveObj.SetActive(!active);
    }
}

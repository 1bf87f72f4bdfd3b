/*
 * A level button on the map. DoInit shows the level name, lights the first GetMaxStarIcon() star
 * icons, and takes taps only when the level's progress is nonzero.
 */
using UnityEngine;

// 地图上的关卡按钮
public class ChapterLVLItem : MonoBehaviour
{
    /// <summary>
    /// 是否已选择关卡
    /// </summary>
    public static bool isSelect = false;

    public UIButton btn;
    public GameObject[] queIcons;          //关卡星星
    public UILabel lvlNum;

    public void DoInit(LevelDataElement mData)
    {
        lvlNum.text = mData.data.name.ToString();
        for (int i = 0; i < queIcons.Length; i++)
        {
            queIcons[i].SetActive(i < mData.GetMaxStarIcon());
        }
        btn.GetComponent<BoxCollider>().enabled = mData.GetLVL_Process() != 0;
    }
}

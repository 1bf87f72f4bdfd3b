/*
 * Holds the references of the main screen's chest detail bubble: buttons, labels and state objects
 * that other code fills in. SetCommonItem lists a chest's guaranteed rewards in the fixed rows.
 */
using UnityEngine;

// 主界面宝箱详情气泡
public class BoxColumnDetail : MonoBehaviour
{
    public UIButton CloseBoxDetailButton;
    public UISprite Sprite_BoxDetailBGBtn;
    public UIButton openRightNowBtn_will;
    public UIButton openRightNowBtn_self;
    public UIButton openRightNowBtn_other;
    public UIButton videoBtn;
    public GameObject[] arrows;                 //指向宝箱格子的箭头，与格子一一对应
    public UISprite boxIcon;
    public UILabel titleLabel;
    public BoxCommonItem[] boxCommonItems;      //星星、碎片
    public BoxCommonItem[] fixedItems;          //必得奖励
    public GameObject point;
    public UILabel costNum_self;
    public UILabel costNum_other;
    public UILabel timeNumLeft_self;
    public UILabel timeNum_will;
    public UITexture icon_tex;
    public GameObject unlocking_self;           //解锁中
    public GameObject unlock_will;              //未解锁，可以开始解锁
    public GameObject unlocking_ohter;          //别的宝箱在解锁中

    /// <summary>
    /// 显示必得奖励
    /// </summary>
    public void SetCommonItem(BoxFixedRewardInfo[] infos, int boxID)
    {
        // Rows are matched to rewards by index. With 2 rewards and 3 rows, the third row is
        // hidden; rewards beyond fixedItems.Length get no row.
        for (int i = 0; i < fixedItems.Length; i++)
        {
            fixedItems[i].gameObject.SetActive(i < infos.Length);
            if (i < infos.Length)
            {
                fixedItems[i].nameLabel.text = infos[i].Name;
                fixedItems[i].numLabel.text = infos[i].num.ToString();
            }
        }
    }
}

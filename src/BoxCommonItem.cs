/*
 * References for one reward row: a name label and a count label.
 */
using UnityEngine;

// 宝箱详情里的一行奖励：名字和数量
public class BoxCommonItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel numLabel;
}

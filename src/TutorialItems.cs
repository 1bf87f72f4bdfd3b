using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorials as plain data: per level and view, the steps with the object each one points at
/// (by name under the view's root) and its dialog (language ids). TutorialManager reads them.
/// </summary>
public static class TutorialItems
{
    public static List<TutorialManager.TutorialItem> GetItems()
    {
        return new List<TutorialManager.TutorialItem>
        {
            // First launch: level 1, in the cannon the role starts in; the touch launches it.
            new TutorialManager.TutorialItem
            {
                level = 1,
                view = TutorialManager.ViewType.PlayViewModule,
                propType = PropsDataModule.PropType.NONE,
                isPauseGame = false,
                goCannonIndex = 0,
                itemCount = 0,
                stepList = new List<TutorialManager.Step>
                {
                    new TutorialManager.Step
                    {
                        PointToObjName = "lbl_Play_Score",
                        pointToObjHeight = 60,
                        isHaveDialogBg = true,
                        dialogPos = new Vector3(0, 0, 0),
                        dialogPao1Pos = new Vector3(-60, -120, 0),
                        dialogPao2Pos = new Vector3(-40, -90, 0),
                        dialogTitle = 1261,
                        dialogText = 1262,
                        roleImageName = "role_1",
                    },
                },
            },
            // Level 2 brings the first prop: the prop view points at the new-cannon prop, hands out
            // one and shows what it does.
            new TutorialManager.TutorialItem
            {
                level = 2,
                view = TutorialManager.ViewType.CustomspassViewModule,
                // not tied to the prop: level 2 may start from the result's next level, past this view,
                // and a prop whose tutorial is unfinished stays grey in runs (Play_PropItem)
                propType = PropsDataModule.PropType.NONE,
                itemCount = 1,
                stepList = new List<TutorialManager.Step>
                {
                    new TutorialManager.Step
                    {
                        PointToObjName = "GroupItem1",
                        itemStartPos = new Vector3(0, -300, 0),
                        itemMoveTweenTime = 0.5f,
                        pointToObjHeight = 100,
                        isHaveDialogBg = true,
                        dialogPos = new Vector3(0, 200, 0),
                        dialogPao1Pos = new Vector3(-60, 120, 0),
                        dialogPao2Pos = new Vector3(-40, 90, 0),
                        dialogTitle = 1205,
                        dialogText = 1206,
                        roleImageName = "role_1",
                    },
                },
            },
            // Level 3, in the run: at the third cannon the game stops and points at the aim-line
            // prop (one handed out); using it goes on.
            new TutorialManager.TutorialItem
            {
                level = 3,
                view = TutorialManager.ViewType.PlayViewModule,
                propType = PropsDataModule.PropType.NONE,
                isPauseGame = true,
                goCannonIndex = 2,
                itemCount = 1,
                stepList = new List<TutorialManager.Step>
                {
                    new TutorialManager.Step
                    {
                        PointToObjName = "Group_Prop_BuffLine",
                        pointToObjHeight = 100,
                        isHaveDialogBg = true,
                        dialogPos = new Vector3(0, -300, 0),
                        dialogPao1Pos = new Vector3(-60, -380, 0),
                        dialogPao2Pos = new Vector3(-40, -420, 0),
                        dialogTitle = 1207,
                        dialogText = 1263,
                        roleImageName = "role_1",
                    },
                },
            },
        };
    }
}

/*
 * Drives the chain of path dots leading to a level on a chapter map, with an optional treasure box
 * in slot 2. Init builds PathItem entries from the dot sprites and shows everything dark or
 * locked. OnRefesh lights the path at once if it was already lit before. Otherwise it runs a
 * coroutine that lights the dots one by one with sounds, opens the box and shows its rewards. When
 * done it stores the lit flag and raises On_SaveLevelData. Clicking the locked box opens a reward
 * preview through LevelBoxViewModule.
 */
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

public class Level_PathItem : MonoBehaviour
{
    #region 
    public enum BoxState
    {
        Opened = 1,
        Locked,
        Normal
    }

    public enum PathState
    {
        Light = 1,
        Dark
    }

    /// <summary>
    /// Maps each box state to its NGUI sprite name. The size set next to each sprite differs:
    /// locked 50x56, opened 58x65.
    /// </summary>
    public Dictionary<BoxState, string> BoxStateDic = new Dictionary<BoxState, string>()
    {
        { BoxState.Normal, "guanka_baoxiang001" },
        { BoxState.Locked, "guanka_baoxiang002" },
        { BoxState.Opened, "guanka_baoxiang003" }
    };
    /// <summary>
    /// Maps lit and unlit path dots to their sprite names. Dots are always sized 25x25.
    /// </summary>
    public Dictionary<PathState, string> PathStateDic = new Dictionary<PathState, string>()
    {
        { PathState.Light, "ludeng_liang" },
        { PathState.Dark, "ludeng_an" }
    };

    public int ChapterID = 0;
    public int LevelID = 0;
    /// <summary>
    /// One entry per dot sprite. The loops below walk it in ID order by searching for ID i + 1, so
    /// IDs are expected to run from 1 up to the item count.
    /// </summary>
    public List<PathItem> ItemList = new List<PathItem>();
    public LevelBox_LevelBox LevelBoxData = null;
    #endregion

    /// <summary>
    /// Must run before OnRefesh, since it fills ItemList and loads LevelBoxData for this level.
    /// </summary>
    public void Init(List<GameObject> spriteList, int chapterId, int levelId)
    {
        ItemList.Clear();
        ChapterID = chapterId;
        LevelID = levelId;

        var _count = spriteList.Count;
        for (int i = 0; i < _count; i++)
        {
            PathItem _item = new PathItem()
            {
                ID = int.Parse(spriteList[i].name.Split('_')[4]),
                Sprite_Icon = spriteList[i].GetComponent<UISprite>(),
                Button_Box = spriteList[i].GetComponent<UIButton>(),
                BCollider = spriteList[i].GetComponent<BoxCollider>(),
            };
            if (!ItemList.Contains(_item))
                ItemList.Add(_item);
        }


        // A null result means this level has no box. Slot 2 is then drawn as an ordinary dot.
        LevelBoxData = LevelBoxDataModule.GetInstance.FindBoxByLevelID(LevelID);
        var _itemCount = ItemList.Count;
        for (int i = 0; i < _itemCount; i++)
        {
            var _item = ItemList.Find((PathItem c) => { return c.ID == i + 1; });
            // Only slot 2 becomes the box. It gets a live collider and a click handler, and it
            // starts in the locked look.
            if (LevelBoxData != null && _item.ID == 2)
            {
                _item.BCollider.enabled = true;
                ViewTools.SetBtnFun(_item.Button_Box.gameObject, OnClickBox, _item.Button_Box.gameObject);
                _item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Locked];
                _item.Sprite_Icon.width = 50;
                _item.Sprite_Icon.height = 56;
                LockButtonStyle(_item.Button_Box, BoxStateDic[BoxState.Locked]);
            }
            else
            {
                _item.Sprite_Icon.spriteName = PathStateDic[PathState.Dark];
                _item.Sprite_Icon.width = 25;
                _item.Sprite_Icon.height = 25;
                LockButtonStyle(_item.Button_Box, PathStateDic[PathState.Dark]);
            }
        }
    }

    public void OnRefesh()
    {
        // Nothing is lit while the level-point feature flag is off.
        if (!GameLauncher.instance.isOpenLevelPoint)
        {
            return;
        }
        // SetPathLight is called near the start of the animation. Any later refresh for this level
        // therefore takes this instant branch and skips the sequence.
        if (LevelBoxDataModule.GetInstance.IsPathLight(LevelID))
        {
            var _itemCount = ItemList.Count;
            for (int i = 0; i < _itemCount; i++)
            {
                var _item = ItemList.Find((PathItem c) => { return c.ID == i + 1; });
                if (LevelBoxData != null && _item.ID == 2)
                {
                    _item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Opened];
                    _item.Sprite_Icon.width = 58;
                    _item.Sprite_Icon.height = 65;
                    LockButtonStyle(_item.Button_Box, BoxStateDic[BoxState.Opened]);
                }
                else
                {
                    _item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                    _item.Sprite_Icon.width = 25;
                    _item.Sprite_Icon.height = 25;
                    LockButtonStyle(_item.Button_Box, PathStateDic[PathState.Light]);
                }
            }
        }
        else
        {
            // Started through ZCoroutineController under the LevelPath type, not through this
            // MonoBehaviour's StartCoroutine.
            ZCoroutineController.CoroutineInit(ZCoroutineType.LevelPath, OnRefeshPath());
        }
    }
    /// <summary>
    /// Timing per step: each dot takes 0.3 s. The box flashes Normal for 0.15 s, then shows Opened.
    /// After 0.2 s it shows the reward view, waits 0.2 s more, waits until the open-box view is
    /// closed, and then waits 0.3 s. ColliderViewModule is shown for the whole run and hidden at
    /// the end.
    /// </summary>
    private IEnumerator OnRefeshPath()
    {
        ColliderViewModule.Show();
        yield return new WaitForEndOfFrame();
        LevelBoxDataModule.GetInstance.SetPathLight(LevelID, true);
        yield return new WaitForSeconds(0.8f);
        var _itemCount = ItemList.Count;
        for (int i = 0; i < _itemCount; i++)
        {
            // The level-point sound plays once per item, box slot included.
            ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Level_Point, 1f);
            var _item = ItemList.Find((PathItem c) => { return c.ID == i + 1; });
            if (LevelBoxData != null && _item.ID == 2)
            {
                _item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Normal];
                LockButtonStyle(_item.Button_Box, BoxStateDic[BoxState.Normal]);
                yield return new WaitForSeconds(0.15f);
                //箱子打开
                _item.Sprite_Icon.spriteName = BoxStateDic[BoxState.Opened];
                _item.Sprite_Icon.width = 58;
                _item.Sprite_Icon.height = 65;
                LockButtonStyle(_item.Button_Box, BoxStateDic[BoxState.Opened]);
                yield return new WaitForSeconds(0.2f);
                if (LevelBoxData != null)
                {
                    var _rewardList = LevelBoxDataModule.GetInstance.GetRewardList(LevelBoxData.Rewards);
                    ViewTools.OpenLevelBoxView(_rewardList, "baoxiang_4", true);
                }
                yield return new WaitForSeconds(0.2f);

                // Polls once per frame, so the sequence stays paused for as long as the player
                // keeps the reward view open.
                while (true)
                {
                    if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.OPENBOX_VIEW))
                    {
                        yield return null;
                    }
                    else
                    {
                        break;
                    }
                }

                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                _item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                LockButtonStyle(_item.Button_Box, PathStateDic[PathState.Light]);
                yield return new WaitForSeconds(0.3f);
            }
        }
        // Raised only after every item has been shown, with this level's ID as the payload.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SaveLevelData, LevelID);
        if (IsShowNext)
        {
            ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Level_PointEnd, 1f);
        }
        ColliderViewModule.Hide();
    }
    private void OnVirualClickNextLevel()
    {
        if (GameLauncher.instance.isOpenCustomspass)
        {
            // The dialog is given the next level's index (curLvl_Index + 1). The level UI is
            // closed and the next level started only when the dialog reports true.
            CustomspassViewModule.Show((bool result) =>
            {
                if (result)
                {
                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
                    ModuleManager.GetLevelDataModule().StartNextLvl();
                }
            }, ModuleManager.GetLevelDataModule().curLvl_Index + 1);
        }
        else
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
            ModuleManager.GetLevelDataModule().StartNextLvl();
        }
    }

    /// <summary>
    /// All four NGUI button state sprites get the same name, so pressing or hovering never swaps
    /// the image back to a prefab default.
    /// </summary>
    private void LockButtonStyle(UIButton button, string spriteName)
    {
        if (button != null)
        {
            button.normalSprite = spriteName;
            button.pressedSprite = spriteName;
            button.hoverSprite = spriteName;
            button.disabledSprite = spriteName;
        }
    }

    /// <summary>
    /// Static, so one value is shared by every path item. Clearing it silences the end-of-path
    /// sound for all of them.
    /// </summary>
    public static bool IsShowNext = true;

    /*--打开宝箱--*/
    public void OnClickBox(object obj)
    {
        if (LevelBoxData == null)
            return;
        // The clicked box GameObject is passed on as the view's target, together with this level's
        // reward list.
        LevelBoxViewModule.Target = obj as GameObject;
        LevelBoxViewModule.Rewards = LevelBoxData.Rewards;
        LevelBoxViewModule.Show();
    }

    #region  Other
    [System.Serializable]
    public class PathItem
    {
        public int ID = 0;
        public UISprite Sprite_Icon = null;
        public UIButton Button_Box = null;
        public BoxCollider BCollider = null;
    }

    #endregion
}

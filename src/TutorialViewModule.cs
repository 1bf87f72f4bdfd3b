/*
 * Shows a step-by-step tutorial overlay and points an arrow at one named object in another view on
 * each StartTutorial call. SetTutorialItem must be called first: it sets the step list and resets
 * the step index to 0. Each later call puts the previous target back on its saved layer and
 * removes its UIPanel. It then lifts the next target above the overlay, places a bobbing arrow
 * over it and, if the step asks for one, fills and shows the dialog bubble. pointToTarget and its
 * saved layer carry over between calls. When no steps are left, the call resumes time, marks the
 * item complete and closes the tutorial through TutorialManager.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using System;

public class TutorialViewModule : IZViewInterface, ILanguage, ZEventExecute
{


    public GameObject mGameObject;

    /// <summary>
    /// Lookup of the prefab's objects by name, filled in ViewInit; every key read below must exist
    /// in the prefab or the indexer throws.
    /// </summary>
    private Dictionary<string, GameObject> mGameobjectDic;

    private UISprite picArrow;
    private UISprite picRole;
    private UISprite picDialogBg;
    private UILabel lblText;
    private UILabel lblTitle;
    private UIButton btnMask;
    private TweenPosition twnArrowPos;
    private GameObject groupDialogBg;
    private GameObject pao1;
    private GameObject pao2;

    public TutorialManager.TutorialItem tutorialItem;
    /// <summary>
    /// Index of the next step to show; StartTutorial reads it, then increments it at the end.
    /// </summary>
    private int tutorialIndex;

    #region 构造函数

    /// <summary>
    /// 提示窗口构造函数
    /// </summary>
    public TutorialViewModule() { }

    #endregion

    #region ============================IZViewInterface 接口实现==============================
    /// <summary>
    /// 获取窗口名称
    /// </summary>
    /// <returns>窗口名称</returns>
    public string GetName()
    {
        return ViewNames.TutorialViewModule;
    }

    /// <summary>
    /// 窗口关闭调用
    /// </summary>
    public void ViewClose() { }

    /// <summary>
    /// 窗体销毁调用
    /// </summary>
    public void ViewDestory() { }

    /// <summary>
    /// 窗口初始化
    /// </summary>
    /// <returns>窗体对象</returns>
    public GameObject ViewInit()
    {
        // Must run before any other member is used, because every cached reference below is
        // resolved from this instance.
        mGameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UITutorialUIView"));

        mGameobjectDic = ViewTools.collectAllGameObjects(mGameObject);

        btnMask = mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton>();
        picArrow = mGameobjectDic["TutorialUI_picArrow"].GetComponent<UISprite>();
        twnArrowPos = mGameobjectDic["TutorialUI_picArrow"].GetComponent<TweenPosition>();

        picRole = mGameobjectDic["TutorialUI_picRole"].GetComponent<UISprite>();

        picDialogBg = mGameobjectDic["TutorialUI_picDialogBg"].GetComponent<UISprite>();
        lblText = mGameobjectDic["TutorialUI_lblText"].GetComponent<UILabel>();
        lblTitle = mGameobjectDic["TutorialUI_lblTitle"].GetComponent<UILabel>();

        groupDialogBg = mGameobjectDic["TutorialUI_GroupDialogBg"].gameObject;


        mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton>().onClick.Add(new EventDelegate(test));

        pao1 = mGameobjectDic["TutorialUI_picDialogPao1"];
        pao2 = mGameobjectDic["TutorialUI_picDialogPao2"];

        return mGameObject;
    }

    public void SetTutorialItem(TutorialManager.TutorialItem item)
    {
        tutorialItem = item;
        tutorialIndex = 0;
    }

    /// <summary>
    /// Target highlighted by the last StartTutorial call, kept so the next call can restore it.
    /// </summary>
    GameObject pointToTarget;
    /// <summary>
    /// Layer the target had before it was moved to layer 13, restored on the next call.
    /// </summary>
    int poinToTargetLayer;
    /// <summary>
    /// endAction is only invoked by the call that finds no steps left, so the caller must pass it
    /// on that final call.
    /// </summary>
    public void StartTutorial(Action endAction = null)
    {
        groupDialogBg.SetActive(false);

        // Undoes the previous step's highlight before picking a new target; on the first call this
        // is skipped because no target has been set yet.
        if (pointToTarget != null)
        {
            NGUITools.SetLayer(pointToTarget.gameObject, poinToTargetLayer);
            if (pointToTarget.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(pointToTarget.GetComponent<UIPanel>());
            }
        }

        // Checked before stepList is indexed, so an empty step list finishes the tutorial on the
        // first call.
        if (tutorialIndex >= tutorialItem.stepList.Count)
        {

            // Undoes the pause that isPauseGame sets on each step.
            Time.timeScale = 1;

            tutorialItem.IsCompleter = true;

            picArrow.gameObject.SetActive(false);
            TutorialManager.instance.closeTutorial();

            if (endAction != null) endAction();
            return;
        }

        GameObject viewTarget = TutorialManager.GetViewByType(tutorialItem.view).ViewRootObj;


        if (tutorialItem.isPauseGame) { Time.timeScale = 0; }
        // Looks the step's object up by name among every object under the target view's root; a
        // name that is not found throws.
        pointToTarget = ViewTools.collectAllGameObjects(viewTarget)[tutorialItem.stepList[tutorialIndex].PointToObjName];


        // A UIPanel of its own lets the target get a depth separate from the view it belongs to.
        if (pointToTarget.GetComponent<UIPanel>() == null)
        {
            pointToTarget.AddComponent<UIPanel>();
        }


        poinToTargetLayer = pointToTarget.gameObject.layer;

        NGUITools.SetLayer(pointToTarget.gameObject, 13);

        // One above the overlay panel's depth, so the target draws over the mask.
        pointToTarget.GetComponent<UIPanel>().depth = mGameObject.GetComponent<UIPanel>().depth + 1;


       // Turning the target off and on again runs its components' disable and enable handlers
       // after the panel and layer change.
       pointToTarget.SetActive(false);
        pointToTarget.SetActive(true);

        UIWidget widget = pointToTarget.GetComponent<UIWidget>();

        float height = 0;
        // Without a UIWidget there is no size to read, so the height set in the step data is used
        // instead.
        if (widget == null)
        {
            height = tutorialItem.stepList[tutorialIndex].pointToObjHeight;
        }
        else
        {
            height = widget.height;
        }

        picArrow.gameObject.SetActive(true);
        // Moves to the target in world space first; the line below then offsets it in local space.
        picArrow.transform.position = new Vector3(pointToTarget.transform.position.x, pointToTarget.transform.position.y, pointToTarget.transform.position.z);

        // Raises the arrow above the target by half the target height, half the arrow height and
        // 10. For example, height 80 and arrow height 40 give y + 40 + 20 + 10 = y + 70.
        picArrow.transform.localPosition = new Vector3(picArrow.transform.localPosition.x, picArrow.transform.localPosition.y + height / 2 + picArrow.height / 2 + 10, picArrow.transform.localPosition.z);

        twnArrowPos.from = picArrow.transform.localPosition;
        // The tween bobs the arrow between its resting spot and a point 70 units higher.
        twnArrowPos.to.Set(picArrow.transform.localPosition.x, picArrow.transform.localPosition.y + 70, picArrow.transform.position.z);
        twnArrowPos.PlayForward();



        if (tutorialItem.stepList[tutorialIndex].isHaveDialogBg)
        {
            OpenDialogView();
        }

        // Incremented last because OpenDialogView reads the current step at tutorialIndex.
        tutorialIndex++;
    }

    /// <summary>
    /// Hides the arrow and the dialog but leaves the current target highlighted.
    /// </summary>
    public void showMask()
    {
        picArrow.gameObject.SetActive(false);

        groupDialogBg.SetActive(false);
    }
    private void OpenDialogView()
    {
        // Every value comes from the current step; the text and title are language IDs resolved
        // through LanguageManager.
        groupDialogBg.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPos;

        pao1.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao1Pos;
        pao2.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao2Pos;

        lblText.text = LanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogText);
        lblTitle.text = LanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogTitle);

        picRole.spriteName = tutorialItem.stepList[tutorialIndex].roleImageName;

        groupDialogBg.SetActive(true);
    }

    /// <summary>
    /// 窗口打开，先执行
    /// </summary>
    public void ViewOpen() { }

    /// <summary>
    /// 主窗关闭调用
    /// </summary>
    public void Close() { }

    /// <summary>
    /// 事件注册
    /// </summary>
    /// <param name="eventSystem">事件管里器对象</param>
    public void RegisterEvents(ZEventManager eventSystem) { }

    public void test()
    {

    }

    #endregion

    #region ============================ILanguage 接口方法==============================
    /// <summary>
    /// 语言改变时调用
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {

    }




    /// <summary>
    /// 事件处理逻辑
    /// </summary>
    /// <param name="eventObject">事件分发数据</param>
    public void OperateEvent(ZEventData eventObject)
    {
        // Ignores events that arrive before ViewInit has built the window.
        if (mGameObject == null) return;

        switch (eventObject.m_eventId)
        {
            // For a language refresh, the event payload is cast to LanguageType.
            case (int)ZEventType.CC_REFRESH_LANGUAGE: OnLanguageChange((LanguageType)eventObject.m_eventObject); break;
        }
    }

    #endregion
}

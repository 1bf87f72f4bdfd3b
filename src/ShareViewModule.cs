/*
 * Shows a timed share card. Each opening copies the score text from the report view, localizes the
 * labels, marks IsShare and shows the current role's pooled model. It then starts a coroutine that
 * closes the view by itself about two seconds later. Language events received while the view
 * exists rewrite the two captions.
 */
using Invoker;
using LocalModels.Bean;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameDataModule GetGameDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }
    private GameObject m_gameObject;

    private UILabel m_scoreNumber;

    private UILabel m_scoreLabel;

    private UILabel m_challengeMeLabel;

    /// <summary>
    /// Pooled role model currently shown. It is kept between openings so ViewOpen can return it to
    /// the pool before spawning the next one.
    /// </summary>
    Transform model_Role;

    Transform group_Target;

    public string GetName()
    {
        return ViewNames.SHARE;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = Object.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIShareUIView"));

        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameObject);

        m_scoreNumber = dic["ScoreNumber"].GetComponent<UILabel>();

        m_scoreLabel = dic["Score"].GetComponent<UILabel>();
        m_challengeMeLabel = dic["ChallengeMe"].GetComponent<UILabel>();

        group_Target = dic["group_RoleTarget"].transform;
        return m_gameObject;
    }

    public void ViewOpen()
    {
        // Copies the label text as it stands, not a number, from the report view's ScoreNumber
        // label.
        string scoreText = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ReportViewModule>(ViewNames.REPORT_VIEW).ScoreNumber.text;
        m_scoreNumber.text = scoreText;

        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        // Wait's two delays, 1.0 plus 1 second, make the view close about two seconds after
        // opening.
        ZCoroutineController.CoroutineInit(ZCoroutineType.SHAREVIEWMODULE, Wait(1.0f));

        if (!GetGameDataModule.IsShare)
        {
            GetGameDataModule.IsShare = true;
        }

        // Returning the previous model first keeps a single model under group_Target across
        // repeated openings.
        if (model_Role != null)
        {
            PoolManager.instance.poolSkin.Despwan(model_Role, false);
            model_Role = null;
        }
        // The model name comes from the Gift_Sheet1 row whose ID is the current role's ID, and
        // that ID is also passed to the spawn.
        model_Role = PoolManager.instance.poolSkin.DoSpawn(
            ZEntity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID).RoleModelName, ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
        model_Role.parent = group_Target;
        model_Role.localPosition = Vector3.zero;
        model_Role.localScale = Vector3.one;
        // Turns the model 180 degrees about y, so it faces the opposite way from its prefab
        // orientation.
        model_Role.localEulerAngles = new Vector3(0, 180, 0);
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
            default:

                break;
        }
    }


    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        yield return new WaitForSeconds(1f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.SHARE);
        // Removes its own coroutine entry once the view is closed, matching the entry
        // CoroutineInit added in ViewOpen.
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.SHAREVIEWMODULE);
    }

    /// <summary>
    /// languageType is not read; both captions come only from LanguageManager.GetInfoByID.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        m_scoreLabel.text = LanguageManager.GetInfoByID(24);
        m_challengeMeLabel.text = LanguageManager.GetInfoByID(25);
    }
}

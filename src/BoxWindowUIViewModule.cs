/*
 * Shows a message window with a single OK button. ViewTools.OpenBoxWindUI puts the message in the
 * static ViewTools.boxWindowText and then opens this view. ViewInit instantiates the prefab and
 * wires the button. ViewOpen copies the stored text into the label. The OK button asks the view
 * manager to close this view by name, and ViewClose raises OnCloseBoxWindow with true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxWindowUIViewModule : IZViewInterface ,ILanguage,ZEventExecute
{
    public string GetName()
    {
        return ViewNames.BoxWindowUI;
    }

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity();
        }
    }

    public void ViewDestory()
    {
    }

    GameObject m_gameobject;
    Dictionary<string, GameObject> m_gameobjectDic;
    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadManager.Load<GameObject>(@"Prefabs/UIWindow/UIBoxWindowView"));
        // The lookups below throw KeyNotFoundException if the prefab has no child with that exact
        // name.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        BoxWindowUI_Window_BtnOK = m_gameobjectDic["BoxWindowUI_Window_BtnOK"];
        UIEventListener.Get(BoxWindowUI_Window_BtnOK.gameObject).onClick = OnClickOkButton;
        BoxWindowUI_Window_Text = m_gameobjectDic["BoxWindowUI_Window_Text"].GetComponent<UILabel>();

        return m_gameobject;
    }

    GameObject BoxWindowUI_Window_BtnOK;
    UILabel BoxWindowUI_Window_Text;

    public void ViewOpen()
    {
        // Escaped \n sequences in the stored text become real line breaks, so a text holding a
        // backslash followed by n shows on two lines.
        BoxWindowUI_Window_Text.text = ViewTools.boxWindowText.Replace("\\n","\n");
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCloseBoxWindow, true);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
       
    }
    
    public void OperateEvent(ZEventData eventObject)
    {
    }

    void OnClickOkButton(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {
    }
}

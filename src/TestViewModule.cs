/*
 * A minimal view module whose GetName returns ViewNames.LadderUI, although ViewInit instantiates
 * the score window prefab and collects its children by name. Every lifecycle, event and language
 * hook besides ViewInit and GetName is empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class TestViewModule : IZViewInterface,ILanguage,ZEventExecute {
    private GameObject m_gameobject;  
	private Dictionary<string,GameObject> m_gameobjectDic;

    public TestViewModule(){
    }
	public string GetName(){
        return ViewNames.LadderUI;
    }
	public void ViewDestory(){

    }
    public GameObject ViewInit(){
        m_gameobject = GameObject.Instantiate<GameObject>(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIScoreUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        return m_gameobject;
    }
	public void ViewOpen(){
	}
	public void ViewClose(){
	}
    public void RegisterEvents(ZEventManager eventSystem)
    {
        
    }
    /// <summary>
    /// 消息监听里统一，收到消息，执行，的方法
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
       
    }

    public void OnLanguageChange()
    {
    }
	public void OnLanguageChange(LanguageType languageType){
    }
   
}

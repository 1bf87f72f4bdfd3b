/*
 * Shows a short text in a window that closes itself after ShowSeconds. The text lives in static
 * fields, so callers set content without holding the view. Setting it while the window is open
 * rewrites the label and restarts the close timer. Setting it while the window is closed only
 * stores the text, which ViewOpen then shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 提示文字界面，显示一会儿后自动关闭
public class PromptViewModule : IZViewInterface, ZEventExecute
{
    private static string m_con = string.Empty;
    private static UILabel lbl_Prompt;

    /// <summary>
    /// 提示内容；界面已打开时直接刷新文字并重新计时
    /// </summary>
    public static string content
    {
        get { return m_con; }
        set
        {
            m_con = value;
            // lbl_Prompt stays null until ViewInit, so setting content before the first opening
            // only stores the text.
            if (lbl_Prompt != null && ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.PromptUI))
            {
                ShowText();
            }
        }
    }

    readonly static float ShowSeconds = 1.5f;

    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    public string GetName()
    {
        return ViewNames.PromptUI;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIPromptUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
        lbl_Prompt = m_gameobjectDic["lbl_Prompt"].GetComponent<UILabel>();
        return m_gameObject;
    }

    public void ViewOpen()
    {
        ShowText();
    }

    static void ShowText()
    {
        lbl_Prompt.text = m_con;
        // Removing the running Prompt coroutine first restarts the timer, so a second text gets
        // the full 1.5 seconds and the first timer cannot close it early.
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.Prompt);
        ZCoroutineController.CoroutineInit(ZCoroutineType.Prompt, YieldClose());
    }

    static IEnumerator YieldClose()
    {
        yield return new WaitForSeconds(ShowSeconds);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.PromptUI);
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}

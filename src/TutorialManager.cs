using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene object holding the tutorials. A tutorial item belongs to one level index and one view;
/// startTutorialByLevel picks the unfinished item of that level and view, getTutorialView opens
/// the tutorial view with it, and the view marks it complete (kept in prefs) after its last step.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    public enum ViewType
    {
        PlayViewModule,
        CustomspassViewModule,
    }

    public class Step
    {
        public string PointToObjName;
        public Vector3 itemStartPos;
        public float itemMoveTweenTime;
        public float pointToObjHeight;
        public bool isHaveDialogBg;
        public Vector3 dialogPos;
        public Vector3 dialogPao1Pos;
        public Vector3 dialogPao2Pos;
        public int dialogText;
        public int dialogTitle;
        public string roleImageName;
    }

    public class TutorialItem
    {
        public int level;
        public ViewType view;
        public PropsDataModule.PropType propType;
        public bool isPauseGame;
        public int goCannonIndex;
        public int itemCount;
        public List<Step> stepList = new List<Step>();

        public bool IsCompleter
        {
            get { return ModulePrefs.GetBool("Tutorial_" + level + "_" + view, false); }
            set { ModulePrefs.SetBool("Tutorial_" + level + "_" + view, value); }
        }
    }

    public AnimationCurve scaleAnimation = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve posAnimation = AnimationCurve.Linear(0, 0, 1, 1);

    private List<TutorialItem> m_items = new List<TutorialItem>();
    private TutorialItem m_currentItem;

    void Awake()
    {
        instance = this;

        m_items = TutorialItems.GetItems();
    }

    public TutorialItem GetTutorialItem
    {
        get { return m_currentItem; }
    }

    public bool startTutorialByLevel(int level, ViewType view)
    {
        // An in-run tutorial still open when the role has reached a later cannon has been
        // followed (the launch it asked for): it ends here.
        if (view == ViewType.PlayViewModule && m_currentItem != null && m_currentItem.view == view
            && ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.TutorialViewModule)
            && ModuleManager.GetGameController.ArriveCannon > m_currentItem.goCannonIndex)
        {
            getTutorialView().StartTutorial(null);
        }
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].level == level && m_items[i].view == view && !m_items[i].IsCompleter)
            {
                m_currentItem = m_items[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Opens the tutorial view with the current item on first use.
    /// </summary>
    public TutorialViewModule getTutorialView()
    {
        ZViewSystemManager viewManager = ZEntity<ZViewSystemManager>.GetEntity();
        TutorialViewModule view = viewManager.GetViewModule<TutorialViewModule>(ViewNames.TutorialViewModule);
        if (!viewManager.IsOpened(ViewNames.TutorialViewModule))
        {
            viewManager.OpenView(ViewNames.TutorialViewModule);
            view.SetTutorialItem(m_currentItem);
        }
        return view;
    }

    public void closeTutorial()
    {
        m_currentItem = null;
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.TutorialViewModule);
    }

    public static ITutorialView GetViewByType(ViewType view)
    {
        if (view == ViewType.CustomspassViewModule)
        {
            return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI);
        }
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW);
    }

    /// <summary>
    /// False while a tutorial about this prop is unfinished.
    /// </summary>
    public bool checkTutorialIsCompleterByID(PropsDataModule.PropType type)
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].propType == type && !m_items[i].IsCompleter)
            {
                return false;
            }
        }
        return true;
    }
}

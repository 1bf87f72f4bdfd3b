/*
 * Runs the level-select view: ViewInit binds to the prebuilt level UI, caches its named children
 * and registers listeners for chapter changes and level refreshes. ViewOpen reparents the view
 * under the start view, fixes panel depth a frame later, refreshes the menu and sizes the
 * ScrollGrid to one page per 12 levels, with setItem deploying LevelItemModule pages as the grid
 * needs them. DoCreateMap, LoadMap and Doinstance build pooled pages directly, stacked at
 * multiples of m_mapHight. A level click stores the chapter and level, closes the view and raises
 * the enter-level event. Chapter changes tween the grid, and isMoving blocks overlapping moves.
 */
using System;
using ZFrame;
using KSGFrame;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 所有关卡选择UI，不含锁定页面
/// </summary>
public class LevelViewModule : IZViewInterface , ILanguage , ZEventExecute {
	/// <summary>
	/// Every LevelDM read and write in this class goes through this lookup.
	/// </summary>
	public GameDataModule GetGameDataModule()
	{
		return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
	}
	GameObject m_gameobject;
	Dictionary<string,GameObject> m_gameobjectDic;

	

	List<GameObject> chapterObjs = new List<GameObject>();
	Dictionary< int , List<GameObject> > lvlObjDic = new Dictionary< int , List<GameObject> >();
	Dictionary< int , List< ChapterLVLItem > > lvlDic = new Dictionary< int , List< ChapterLVLItem > >();
	Dictionary< int , GameObject > chapterSkins = new Dictionary< int , GameObject >();
	Dictionary< int , GameObject > bgs = new Dictionary< int , GameObject >();

	ChapterLVLItem lvlItemPre;
	UIGrid grid;
	UIPanel panelChapter_1;
	UIPanel panelChapter_2;

	public ScrollGrid m_sg;
    private UIScrollView scrollView_1;
	/// <summary>
	/// Level slots per map page.
	/// </summary>
	int m_posNum = 12;
	/// <summary>
	/// Page index, always derived as a level index divided by 12.
	/// </summary>
	int m_PosMapIndex = 0;

	float moveTime = 0.5f;
	/// <summary>
	/// Set when a chapter tween starts; cleared when the target chapter is missing or when
	/// DelayChangeChapter finishes.
	/// </summary>
	bool isMoving;

	public int m_count;
	public float m_lastY;
	/// <summary>
	/// Vertical distance between stacked pages, in local units.
	/// </summary>
	public float m_mapHight = 1453f;
	public int m_loadMapCount = -2;
	public List<Transform> listMaps = new List<Transform>();

	public string GetName()
	{
		return ViewNames.LvlUI;
	}

	public void ViewDestory()
	{
	   
	}

	public GameObject ViewInit() {
		m_gameobject = GameLauncher.instance.levelUI;
		// The lookups below need these child names to exist in the level UI.
		m_gameobjectDic = ViewTools.collectAllGameObjects( m_gameobject );
		panelChapter_1 = m_gameobjectDic[ "chapter_1" ].GetComponent<UIPanel>();

		 scrollView_1 = m_gameobjectDic["chapter_1"].GetComponent<UIScrollView>();
        scrollView_1.onMomentumMove += OnScrollDrag;
			scrollView_1.onMoveing += OnScrollDrag;

        m_sg =m_gameobjectDic["ScrollGrid"].GetComponent<ScrollGrid>();
        panelChapter_2 = m_gameobjectDic[ "chapter_2" ].GetComponent<UIPanel>();


		grid =  m_gameobjectDic[ "Grid" ].GetComponent<UIGrid>();
		EventDispatcher.Instance.AddListenerTrigger( EventNameList.On_ChangeChapter , On_ChangeChapter );
		EventDispatcher.Instance.AddListenerTrigger( EventNameList.On_UIRefreshCurrLevel , On_UIRefreshCurrLevel );
		
        m_lastY = scrollView_1.transform.localPosition.y;
		return m_gameobject;
	}
	/// <summary>
	/// Grid callback: t holds page transforms for pages start, start+1 and so on. A page is
	/// redeployed only when its m_Index differs: with start 3, t[1] showing page 4 is kept, while
	/// t[1] showing page 7 is rebuilt as page 4.
	/// </summary>
	void setItem(Transform[] t,int start,int end)
	{
		for (int i = 0; i < t.Length; i++)
		{
			LevelItemModule mapItem = t[i].GetComponent<LevelItemModule>();
			if (mapItem.m_Index != start + i)
			{
                mapItem.OnDeployMap(start + i);
			}
		}
	}
    void OnDeployMap(GameObject mObj, int mMapID)
    {

        Dictionary<string, GameObject> mapObjDic = null;
        mapObjDic = ViewTools.collectAllGameObjects(mObj);
        int beginIndex = mMapID * 12;

        mObj.GetComponent<LevelItemModule>().SetIndex(beginIndex);
        for (int i = 1; i < m_posNum+1; i++)
        {
            int levelIndex = beginIndex + i;

            GameObject obj = mapObjDic[string.Format("lvl_{0}_{1}", 1, i)];

            obj.GetComponent<UISprite>().enabled = false;
            ChapterLVLItem lvlItem = obj.transform.GetComponentInChildren<ChapterLVLItem>();
            if (lvlItem == null)
            {
                lvlItem = PoolManager.instance.poolUI.DoSpawn(CommonDefine.UIPool_lvlItem, obj.transform).GetComponent<ChapterLVLItem>();
            }

            LevelDataElement levelDE = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(levelIndex);

            lvlItem.gameObject.SetActive(levelDE != null);
            if (levelDE != null)
            {
                lvlItem.DoInit(levelDE);

                ViewTools.SetBtnFun(lvlItem.btn.gameObject, OnClickLvl, string.Format("{0}|{1}", 1, levelIndex));
            }
        }

    }
	/// <summary>
	/// 生成地图
	/// </summary>
	public void DoCreateMap() {
		for( int a = 0 ; a < listMaps.Count ; a-- , a++ ) {
			PoolManager.instance.poolUI.DoDeSpawn( listMaps[ a ] );
			listMaps.RemoveAt( a );
		}

		// Starts at the page of the next level: next level 30 gives page 2.
		m_PosMapIndex = (ModuleManager.GetLevelDataModule().GetNextLevelID()) / 12;
		m_count = 0;
		panelChapter_1.enabled = false;

		// The clip offset is the negative of the panel's position, so the panel moves while the
		// clipped area stays put.
		panelChapter_1.transform.localPosition = new Vector3( 0.0f , +3048.531f , 0.0f );
		panelChapter_1.clipOffset = new Vector2( 0 , -3048.531f );
		 LoadMap();
		m_count = 1;
		m_loadMapCount = 1;

		// One frame after the pages are built, the panel is enabled again and its position set
		// again.
		KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
		{
			panelChapter_1.enabled = true;
			panelChapter_1.transform.localPosition = new Vector3(0.0f, +3048.531f, 0.0f);
		});
	}
    public void OnScrollDrag()
    {
    }
	/// <summary>
	/// 加载地图
	/// </summary>
	/// <param name="isUp"></param>
    private bool LoadMap( bool isUp )
    {
        GameObject map = PoolManager.instance.poolUI.DoSpawn(CommonDefine.UIPool_chapterItem_1, scrollView_1.transform).gameObject;
        map.transform.parent = scrollView_1.transform;
        if ( isUp )
        {
            map.transform.localPosition = new Vector3(0.0f, (m_count - 1) * m_mapHight, 0.0f);
			m_count++;
			listMaps.Add( map.transform );
		}
        else
        {
			map.transform.localPosition = new Vector3(0.0f, (m_count - 4), 0.0f) * m_mapHight;
			m_count--;
			listMaps.Insert( 0 , map.transform ); ;
        }
	   return Doinstance( map, 0 );
    }

    /// <summary>
    /// Fills a page's 12 slots from beginIndex = (m_count + m_PosMapIndex + mapOffset) * 12, and
    /// returns true when at least one slot found level data.
    /// </summary>
    bool Doinstance(GameObject _obj , int mapOffset = 0)
    {
		 bool hasLevel = false;

		 Dictionary<string, GameObject> mapObjDic = null;
		 Dictionary<int, Level_PathItem> pathItems = new Dictionary<int, Level_PathItem>();
		 mapObjDic = ViewTools.collectAllGameObjects(_obj);
		 int beginIndex = (m_count + m_PosMapIndex + mapOffset) * 12; ;

		 _obj.GetComponent<LevelItemModule>().SetIndex(beginIndex);
		 for (int i = 1; i < m_posNum+1; i++)
		 {
			 int levelIndex = beginIndex + i;

			 GameObject obj = mapObjDic[string.Format("lvl_{0}_{1}", 1, i)];
			 Level_PathItem pathItem = obj.GetComponent<Level_PathItem>();
			 List<GameObject> pathSprites = new List<GameObject>();
			 for (int j = 0; j < 3; j++)
			 {
				 string key = string.Format("bg_lu_an_{0}_{1}", i, j + 1);
				 pathSprites.Add(mapObjDic[key]);
				
			 }
			 pathItem.Init(pathSprites, 1, levelIndex);
			 pathItems.Add(levelIndex, pathItem);
			 obj.GetComponent<UISprite>().enabled = false;
			 ChapterLVLItem lvlItem = obj.transform.GetComponentInChildren<ChapterLVLItem>();
			 if (lvlItem == null)
			 {
				 lvlItem = PoolManager.instance.poolUI.DoSpawn(CommonDefine.UIPool_lvlItem, obj.transform).GetComponent<ChapterLVLItem>();
			 }
			 LevelDataElement levelDE = ModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew( levelIndex );

			 lvlItem.gameObject.SetActive(levelDE != null);
			 if (levelDE != null)
			 {
				 lvlItem.DoInit(levelDE);
				 // Unlike LevelItemModule, buttons here are bound through ViewTools.SetBtnFun with
				 // the "chapter|level" string as the argument.
				 ViewTools.SetBtnFun(lvlItem.btn.gameObject, OnClickLvl, string.Format("{0}|{1}", 1, levelIndex));
				 hasLevel = true;
				//是否未开启
				 LevelDataElement nextLevel = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).LevelDM.chapterDic[1].listLevel.Find((vt) => vt.data.index == levelIndex+1);

				// As on deployed pages, the path refreshes when the following level has nonzero
				// progress.
				if ( nextLevel.GetLVL_Process() != 0 )
				{
					pathItem.OnRefesh();
			    }
			 }

		 }
	   return hasLevel;
    }

    private void RemoveMap( bool isUp )
    {

		if( isUp ) {
			PoolManager.instance.poolUI.DoDeSpawn( listMaps[ 0 ] );
			listMaps.RemoveAt( 0 );
		}
		else {
			PoolManager.instance.poolUI.DoDeSpawn( listMaps[listMaps.Count-1] );
			listMaps.RemoveAt( listMaps.Count-1 );
		}

    }

    /// <summary>
    /// Spawns two pages at -2 and -1 page heights and appends them in that order. m_count rises
    /// before each Doinstance, so they get consecutive indexes: with m_count 0 and m_PosMapIndex 2,
    /// levels 25 to 36, then 37 to 48.
    /// </summary>
    private void LoadMap()
    {

        GameObject map = PoolManager.instance.poolUI.DoSpawn(CommonDefine.UIPool_chapterItem_1, scrollView_1.transform).gameObject;
        map.transform.parent = scrollView_1.transform;
        map.transform.localPosition = new Vector3(0.0f, -2 * m_mapHight, 0.0f);
        m_count++;
        listMaps.Add(map.transform);
		Doinstance(map,-1);

		map = PoolManager.instance.poolUI.DoSpawn(CommonDefine.UIPool_chapterItem_1, scrollView_1.transform).gameObject;
		map.transform.parent = scrollView_1.transform;
		map.transform.localPosition = new Vector3(0.0f, -1 * m_mapHight, 0.0f);
		m_count++;
		listMaps.Add(map.transform);
		Doinstance(map, -1);
    }
	public void SetLevelBg(Texture texture)
	{
		// LevelItemModule calls this while deploying a page, to match the view background to that
		// page.
		m_gameobjectDic["LevelBg"].GetComponent<UITexture>().mainTexture = texture;
	}
	public void ViewOpen() {
		ChapterLVLItem.isSelect = false;

		// A step of 0 makes On_ChangeChapter return without moving.
		EventDispatcher.Instance.InvokeTrigger( EventNameList.On_ChangeChapter , 0 );
		GetGameDataModule().LevelDM.isSelectingLVL = true;
		// Reparents under the start view's chapter view and resets position, rotation and scale so
		// the view sits at its origin.
		m_gameobject.transform.parent =   ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetChapterView().transform;

		m_gameobject.transform.localPosition = Vector3.zero;
		m_gameobject.transform.localEulerAngles = Vector3.zero;
		m_gameobject.transform.localScale = Vector3.one;
		ZCoroutineController.CoroutineInit(ZCoroutineType.Change_Theme, ChangePanelDepath());
		RefreshMenu();

		if (panelChapter_1.depth != 0)
		{
		  panelChapter_1.depth = 0;
		  panelChapter_2.depth = 0;
		}
		// Integer division: 30 levels give 2 pages.
		m_sg.SetGrid(  ModuleManager.GetLevelDataModule().levelList.Count/12,setItem);
		m_PosMapIndex = ModuleManager.GetLevelDataModule().curLvl_Index / 12;
		// Jumps only beyond level 36, the first three pages; level 40 goes to page 3.
		if (ModuleManager.GetLevelDataModule().curLvl_Index > 36 )
		{
			m_sg.GoToIndexNew(m_PosMapIndex);
		}
	}

	/// <summary>
	/// 延迟执行
	/// 主要防止有些地图在排序过晚
	/// </summary>
	IEnumerator ChangePanelDepath() {
        // Waits one frame before reading the main scroll view's depth, then places this panel 10
        // below it.
        yield return null;

        int mainDepth = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetPanelDepath_m_MainScrollView();
		UIPanel panel = m_gameobject.GetComponent<UIPanel>();
		panel.depth = mainDepth - 10;
    }
	public void ViewClose() {
		
		// Clears the grid's children and drops the level-selecting flag set in ViewOpen.
		m_sg.ClearChild();
		GetGameDataModule().LevelDM.isSelectingLVL = false;
	}

	public void RegisterEvents( ZEventManager eventSystem ) {

	}

	public void OperateEvent( ZEventData eventObject ) {

	}

	/// <summary>
	/// For each chapter that has items in lvlDic, hides items past the chapter's level count. For
	/// the rest it shows star icons up to the maximum star count, enables the button collider only
	/// when progress is nonzero and sets the label from the level name.
	/// </summary>
	public void RefreshMenu() {
		foreach( KeyValuePair< int , ChapterDataElement > kv in GetGameDataModule().LevelDM.chapterDic ) {
			if( !lvlDic.ContainsKey( kv.Key ) )
				continue;
			int lvlCount_Curr = kv.Value.listLevel.Count;
			List< ChapterLVLItem > lvlItemList = lvlDic[ kv.Key ];
			int lvlCount_Max = lvlItemList.Count;
			for( int lvlIdx = 0 ; lvlIdx < lvlCount_Max ; ++lvlIdx ) {
				ChapterLVLItem cli = lvlItemList[ lvlIdx ];
				if( lvlIdx >= lvlCount_Curr ) {
					cli.gameObject.SetActive( false );
					continue;
				}
				cli.gameObject.SetActive( true );

				// Slot lvlIdx maps to the level whose data index is lvlIdx + 1.
				LevelDataElement lvlDe = kv.Value.listLevel.Find( ( vt ) => vt.data.index == lvlIdx+1);
				for( int i = 0 ; i < cli.queIcons.Length ; ++i ) {
					cli.queIcons[ i ].SetActive( i < lvlDe.GetMaxStarIcon() );
				}

				bool isOpened = (lvlDe.GetLVL_Process() != 0);
				cli.btn.GetComponent<BoxCollider>().enabled = isOpened;

				cli.lvlNum.text = lvlDe.data.name.ToString();
            }
		}
		RefreshChapterSkinState();
	}

    /// <summary>
    /// 刷新所有章节的皮肤状态
    /// </summary>
    private void RefreshChapterSkinState() {
		foreach( KeyValuePair< int , GameObject > kv in chapterSkins ) {
            kv.Value.SetActive( GetGameDataModule().LevelDM.curChapter == kv.Key );
        }
    }

    public void OnLanguageChange() {
    }

    public void OnLanguageChange( LanguageType languageType ) {
    }
	 
	/// <summary>
	/// Same flow as LevelItemModule.OnClickLvl, but it does not write curLvl_Index to prefs.
	/// </summary>
	private void OnClickLvl( object chapterAndLevel ) {

		ModuleManager.GetLevelDataModule().SaveClickLevel();
		GetGameDataModule().LevelDM.isSelectingLVL = false;

		string[] arry = chapterAndLevel.ToString().Split( '|' );
		int mCID = int.Parse( arry[0] );
		int mLevel = int.Parse( arry[1] );
		GetGameDataModule().LevelDM.curChapter = mCID;
		GetGameDataModule().LevelDM.curLvl_Index = mLevel;

		if (GameLauncher.instance.isOpenCustomspass)
		{
			CustomspassViewModule.Show((result) =>
			{
				if (result)
				{
					ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
					EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, chapterAndLevel.ToString());
				}
			}, mLevel);
		}
		else
		{
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, chapterAndLevel.ToString());
		}

	}


	/// <summary>
	/// Rebuilds the grid from scratch and jumps to the current page under the same over-36 rule as
	/// ViewOpen.
	/// </summary>
	private void On_UIRefreshCurrLevel(object mValue) {
		ChapterLVLItem.isSelect = false;

		m_sg.ClearChild();
		m_sg.SetGrid(ModuleManager.GetLevelDataModule().levelList.Count / 12, setItem);
		m_PosMapIndex = ModuleManager.GetLevelDataModule().curLvl_Index / 12;
		if (ModuleManager.GetLevelDataModule().curLvl_Index > 36)
		{
			m_sg.GoToIndexNew(m_PosMapIndex);
		}
	}


	/// <summary>
	/// step is a signed chapter delta. If curChapter is 2, step 1 moves to chapter 3 only if it
	/// exists, and the grid tweens one cell width to the left; a negative step moves it right.
	/// </summary>
	private void On_ChangeChapter( object obj ) {
		if( isMoving )
			return;
		int step = (int)obj;
		if( step == 0 )
			return;
		isMoving = true;
		int targetChapter = GetGameDataModule().LevelDM.curChapter + step;
		if( GetGameDataModule().LevelDM.GetChapterDataElement( targetChapter ) != null ) {
			GetGameDataModule().LevelDM.curChapter = targetChapter;
			iTween.MoveTo( grid.gameObject , iTween.Hash( "position" , grid.transform.localPosition + Vector3.left * Mathf.Sign( step ) * grid.cellWidth , "islocal" , true , "time" , moveTime ) );
			ZCoroutineController.CoroutineInit(ZCoroutineType.Chapter_Change, DelayChangeChapter());
		}
		else
			isMoving = false;

	}

	/// <summary>
	/// Raises the completion event at 20% of the tween time and again after the remaining 80%.
	/// isMoving clears only at the end, so chapter changes during the tween are ignored.
	/// </summary>
	private IEnumerator DelayChangeChapter() {
		yield return new WaitForSeconds(moveTime * 0.2f);
		EventDispatcher.Instance.InvokeTrigger( EventNameList.On_ChangeChapterComplete , GetGameDataModule().LevelDM.curChapter );
		RefreshChapterSkinState();
		yield return new WaitForSeconds(moveTime * 0.8f);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapterComplete, GetGameDataModule().LevelDM.curChapter);
		isMoving = false;
	}
}

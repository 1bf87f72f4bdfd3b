/*
 * Fills one pooled map page with twelve level slots for a given page index, and handles clicks on
 * those slots. Awake collects the page's child objects by name, and OnDeployMap looks children up
 * in that table to set the page and view backgrounds, build each slot's path and bind a level item
 * with a click handler. OnClickLvl stores the chosen chapter and level in the game data, saves the
 * level index to prefs, then closes the level view and raises the enter-level event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using KTest;

/// <summary>
/// 一个地图项
/// 自己实现部分复用
/// </summary>
public class LevelItemModule : MonoBehaviour {

	/// <summary>
	/// Filled in Awake, so Awake must run before OnDeployMap; a child name absent from the page
	/// throws on lookup.
	/// </summary>
	Dictionary<string, GameObject> m_chapterDic ;
	/// <summary>
	/// Cleared at the start of each deploy, so redeploying a recycled page does not hit a
	/// duplicate-key Add.
	/// </summary>
	Dictionary<int,Level_PathItem> LevelPathDic = new Dictionary<int, Level_PathItem>();

	/// <summary>
	/// -500 never equals a page index, so LevelViewModule.setItem always deploys a page the first
	/// time it sees it.
	/// </summary>
	public int m_Index = -500;

	private void Awake () {
		m_chapterDic = ViewTools.collectAllGameObjects( this.gameObject );
	}
		public void OnDeployMap( int mIndex ) {
        LevelPathDic.Clear();
		m_Index = mIndex;
		// Each page holds 12 levels: page 2 gives beginIndex 24 and slots for levels 25 to 36.
		int beginIndex = m_Index*12;
		
		// The background comes from the page's first level; when that level has no data, both
		// backgrounds stay unchanged.
		LevelDataElement dataElement = ModuleManager.GetLevelDataModule().GetLevelDataElement( ModuleManager.GetLevelDataModule().curChapter, beginIndex + 1 );
		if (dataElement != null)
		{
			m_chapterDic["Container_PathItem"].SetActive(GameLauncher.instance.isOpenLevelPoint);
			string bg = dataElement.GetBackGroundName();
			m_chapterDic["BG_1"].GetComponent<UITexture>().mainTexture = LoadManager.Load<Texture>("GameTexture/"  + bg);
			m_chapterDic["bg_1 (4)"].SetActive(bg.IndexOf("huang_guanka") <= -1);
			m_chapterDic["bg_1 (5)"].SetActive(bg.IndexOf("huang_guanka") <= -1);

			string bgb = string.Empty;
			if (bg.IndexOf("huang_guanka") > -1)
			{
				bgb = "huang_guanka_bg";
			}
			else
			{
				bgb = "jing_01_bg";
			}

			ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).SetLevelBg(LoadManager.Load<Texture>("GameTexture/" + bgb));
		}
		// i runs 1 to 12, matching children lvl_1_1 to lvl_1_12 and three path sprites per slot.
		for (int i = 1; i < 13; i++) {
			int levelIndex = beginIndex + i;
			GameObject obj = m_chapterDic[string.Format("lvl_{0}_{1}", 1, i)];
			Level_PathItem pathItem = obj.GetComponent<Level_PathItem>();
			List<GameObject> pathSprites = new List<GameObject>();
			for (int j = 0; j < 3; j++)
			{
				string key = string.Format("bg_lu_an_{0}_{1}", i, j + 1);
				pathSprites.Add(m_chapterDic[key]);
			}
			pathItem.Init(pathSprites,1,levelIndex);

			LevelPathDic.Add(levelIndex,pathItem);
			obj.GetComponent<UISprite>().enabled = false;
			// A slot keeps its item from an earlier deploy, so the pool spawns only for an empty
			// slot.
			ChapterLVLItem lvlItem = obj.transform.GetComponentInChildren<ChapterLVLItem>();
			if ( lvlItem == null ) {
				lvlItem = PoolManager.instance.poolUI.DoSpawn( CommonDefine.UIPool_lvlItem , obj.transform ).GetComponent<ChapterLVLItem>();
			}
			 
				
				LevelDataElement levelDE = ModuleManager.GetLevelDataModule().GetChapterDataElement( 1 ).GetLevelAsIndexNew( levelIndex );

				lvlItem.gameObject.SetActive( levelDE != null );
				if ( levelDE != null ) {
					lvlItem.DoInit( levelDE );
				// Clearing first stops a recycled page from keeping handlers for its old levels;
				// each lambda captures its own levelIndex.
				lvlItem.btn.onClick.Clear();
				lvlItem.btn.onClick.Add(new EventDelegate(() =>
				{
					OnClickLvl(string.Format("{0}|{1}", 1, levelIndex));
				}));
					//是否未开启
					LevelDataElement nextLevel = ZEntity< ZDataSystemController >.GetEntity().GetDataModule<GameDataModule>( DataNames.GAME ).LevelDM.chapterDic[1].listLevel.Find( (vt) => vt.data.index == levelIndex+1);

					// The path between slots refreshes only when the following level exists and
					// its progress is nonzero.
					if (nextLevel != null && nextLevel.GetLVL_Process() != 0)
					{
						pathItem.OnRefesh();
				    }
			}
			
		}

	}
		void testV(){

		}

		private void OnClickLvl( object chapterAndLevel ) {

		ModuleManager.GetLevelDataModule().SaveClickLevel();
		ModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = false;

		// The argument has the form "chapter|level", e.g. "1|25" gives chapter 1, level 25.
		string[] arry = chapterAndLevel.ToString().Split( '|' );
		int mCID = int.Parse( arry[0] );
		int mLevel = int.Parse( arry[1] );
        ModuleManager.GetGameDataModule().LevelDM.curChapter = mCID;
        ModuleManager.GetGameDataModule().LevelDM.curLvl_Index = mLevel;

		ModulePrefs.SetInt("curLvl_Index", ModuleManager.GetGameDataModule().LevelDM.curLvl_Index);
		if (GameLauncher.instance.isOpenCustomspass)
		{
			// With the dialog, the view closes and the event fires only if the callback reports
			// true.
			CustomspassViewModule.Show((result) =>
			{
				if (result)
				{
					ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
					EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, chapterAndLevel.ToString());
				}
			},mLevel);
		}
		else
		{
			ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, chapterAndLevel.ToString());
		}

	}
	public void SetIndex(int mIndex)
	{
		
	}
}

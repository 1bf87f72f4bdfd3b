/// <summary>
/// Builds the game's modules in one pass. Starup registers every data module with the
/// ZDataSystemController entity, then every view module with the ZViewSystemManager entity, then a
/// GameState on this state machine. GameLauncher.Start calls it once, after SetUIRoot and right
/// before it reads data modules through ModuleManager, so the registration must be complete by the
/// time this returns. CameraController later asks this object's GetState&lt;GameState&gt; for the
/// game state.
/// </summary>
public class GameApp : ZStateMachineController
{
    /// <summary>
    /// Data modules go first, then views, then states. GameLauncher calls SetUIRoot before this, so
    /// the view manager already has its root when the views are registered.
    /// </summary>
    public void Starup()
    {
        RegisterAllDataModules();
        RegisterAllViewModules();
        RegisterAllState();
    }

    void RegisterAllDataModules()
    {
        // Each module is a fresh instance, added in the order listed.
        ZDataSystemController dataController = ZEntity<ZDataSystemController>.GetEntity();

        dataController.AddDataSystem(new GameDataModule());
        dataController.AddDataSystem(new LanguageDataModule());
        dataController.AddDataSystem(new ChestDataModule());
        dataController.AddDataSystem(new BoxDataModule());
        dataController.AddDataSystem(new RoleDataModule());
        dataController.AddDataSystem(new ThemeDataModule());
        dataController.AddDataSystem(new TurntableDataModule());
        dataController.AddDataSystem(new ShopDataModule());
        dataController.AddDataSystem(new RankingDataModule());
        dataController.AddDataSystem(new LadderDataModule());
        dataController.AddDataSystem(new RankingDataModule());
        dataController.AddDataSystem(new HomepageGiftDataModule());
        dataController.AddDataSystem(new LevelDataModule());
        dataController.AddDataSystem(new PropsDataModule());
        dataController.AddDataSystem(new LevelBoxDataModule());
        dataController.AddDataSystem(new ReadExcelDataModule());
    }

    void RegisterAllViewModules()
    {
        // Every view uses the VL_NORMAL layout except WarningViewModule, which is registered on
        // VL_FORWARD.
        ZViewSystemManager viewManager = ZEntity<ZViewSystemManager>.GetEntity();

        viewManager.RegisterViewModule(new RespawnViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ReportViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new PlayViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new GameStartViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ExitViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new RoleLockViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new SettingViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ShareViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ChestViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new OpenBoxViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new RoleViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new TipsUIViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new PromptViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ThemeUIViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new TurntableViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ShopViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new LadderViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new RankingViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new BoxWindowUIViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new TurntableTipsViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new WarningViewModule(), ZViewSystemLayout.VL_FORWARD);
        viewManager.RegisterViewModule(new LadderInstantViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new SaleViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new SurprisViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new LevelViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new CustomspassViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new Customspass_2ViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new TutorialViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new LevelBoxViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new ColliderViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new SaleToolsViewModule(), ZViewSystemLayout.VL_NORMAL);
        viewManager.RegisterViewModule(new CustomspassVideoViewModule(), ZViewSystemLayout.VL_NORMAL);
    }

    /// <summary>
    /// Registers a single state, a new GameState.
    /// </summary>
    void RegisterAllState()
    {
        //注册状态
        StateMachineRegister(new GameState());
    }
}

/*
 * Hands out one model object per design table, creating each on its first request and returning
 * the same object afterwards. Each getter only constructs its model. The table file is read later,
 * when that model's GetAllElements or GetElementById is first called, and is parsed once for that
 * model. The fields start null, and each getter checks and fills only its own field. A caller
 * reaches the manager through GetEntity and then uses the getter for its table.
 */
using LocalModels.Model;

namespace LocalModels
{
    /// <summary>
    /// 本地模型管理: one model per design table, made on first use.
    /// </summary>
    public class LocalModelManager
    {
        /// <summary>
        /// Cached models, one per table, null until their getter is first called. This class never
        /// clears them, so a model and its loaded rows live as long as the manager does.
        /// </summary>
        private Role_RoleModel m_Role_RoleModel;
        private Role_LevelUPModel m_Role_LevelUPModel;
        private Role_skill_NormalModel m_Role_skill_NormalModel;
        private Role_skill_SpecialModel m_Role_skill_SpecialModel;
        private Gift_Sheet1Model m_Gift_Sheet1Model;
        private Item_AwardModel m_Item_AwardModel;
        private Box_Sheet1Model m_Box_Sheet1Model;
        private RandItemIDs_Sheet1Model m_RandItemIDs_Sheet1Model;
        private Chest_ChestModel m_Chest_ChestModel;
        private Chest_RewardModel m_Chest_RewardModel;
        private LevelBox_LevelBoxModel m_LevelBox_LevelBoxModel;
        private Props_DetailsModel m_Props_DetailsModel;
        private Shop_ConfigModel m_Shop_ConfigModel;
        private Shop_RewardModel m_Shop_RewardModel;
        private Shop_PointModel m_Shop_PointModel;
        private Ladder_LadderModel m_Ladder_LadderModel;
        private Ladder_RewardModel m_Ladder_RewardModel;
        private Turntable_tableModel m_Turntable_tableModel;
        private Timegift_TimeModel m_Timegift_TimeModel;
        private Cannon_configModel m_Cannon_configModel;
        private Cannon_waveModel m_Cannon_waveModel;
        private Cannon_wave2Model m_Cannon_wave2Model;
        private Cannon_chapterModel m_Cannon_chapterModel;
        private Cannon_levelModel m_Cannon_levelModel;
        private Language_ComparisonTableModel m_Language_ComparisonTableModel;
        private Reward_AwardModel m_Reward_AwardModel;
        private Theme_sheetModel m_Theme_sheetModel;

        /// <summary>
        /// Returns whatever ZEntity&lt;LocalModelManager&gt;.GetEntity gives. The cached models
        /// belong to that manager instance, so getters called on two different instances would
        /// build and load separate models.
        /// </summary>
        public static LocalModelManager GetEntity()
        {
            return ZEntity<LocalModelManager>.GetEntity();
        }

        /// <summary>
        /// The lazy getter pattern repeated for every table below: the first call builds the model,
        /// later calls return the same object, and the rows stay unread until the model is first
        /// queried.
        /// </summary>
        public Role_RoleModel GetRole_RoleModelInstance()
        {
            // A null field means the model is not yet built. It is never replaced once set, so
            // references handed out earlier stay valid.
            if (m_Role_RoleModel == null)
            {
                m_Role_RoleModel = new Role_RoleModel();
            }
            return m_Role_RoleModel;
        }

        /// <summary>
        /// Returns the role star-up model, whose rows give pieceNum and skill caps per roleType and
        /// roleStar.
        /// </summary>
        public Role_LevelUPModel GetRole_LevelUPModelInstance()
        {
            if (m_Role_LevelUPModel == null)
            {
                m_Role_LevelUPModel = new Role_LevelUPModel();
            }
            return m_Role_LevelUPModel;
        }

        /// <summary>
        /// Returns the normal-skill model, whose rows hold skillValue as raw text.
        /// </summary>
        public Role_skill_NormalModel GetRole_skill_NormalModelInstance()
        {
            if (m_Role_skill_NormalModel == null)
            {
                m_Role_skill_NormalModel = new Role_skill_NormalModel();
            }
            return m_Role_skill_NormalModel;
        }

        /// <summary>
        /// Returns the special-skill model. Its rows carry only ID, because Fill drops the table's
        /// other columns.
        /// </summary>
        public Role_skill_SpecialModel GetRole_skill_SpecialModelInstance()
        {
            if (m_Role_skill_SpecialModel == null)
            {
                m_Role_skill_SpecialModel = new Role_skill_SpecialModel();
            }
            return m_Role_skill_SpecialModel;
        }

        public Gift_Sheet1Model GetGift_Sheet1ModelInstance()
        {
            if (m_Gift_Sheet1Model == null)
            {
                m_Gift_Sheet1Model = new Gift_Sheet1Model();
            }
            return m_Gift_Sheet1Model;
        }

        public Item_AwardModel GetItem_AwardModelInstance()
        {
            if (m_Item_AwardModel == null)
            {
                m_Item_AwardModel = new Item_AwardModel();
            }
            return m_Item_AwardModel;
        }

        /// <summary>
        /// Box_Sheet1Model rows are keyed by ID in Box_Sheet1ModelImpl, and the first row wins on a
        /// repeated ID.
        /// </summary>
        public Box_Sheet1Model GetBox_Sheet1ModelInstance()
        {
            if (m_Box_Sheet1Model == null)
            {
                m_Box_Sheet1Model = new Box_Sheet1Model();
            }
            return m_Box_Sheet1Model;
        }

        public RandItemIDs_Sheet1Model GetRandItemIDs_Sheet1ModelInstance()
        {
            if (m_RandItemIDs_Sheet1Model == null)
            {
                m_RandItemIDs_Sheet1Model = new RandItemIDs_Sheet1Model();
            }
            return m_RandItemIDs_Sheet1Model;
        }

        public Chest_ChestModel GetChest_ChestModelInstance()
        {
            if (m_Chest_ChestModel == null)
            {
                m_Chest_ChestModel = new Chest_ChestModel();
            }
            return m_Chest_ChestModel;
        }

        public Chest_RewardModel GetChest_RewardModelInstance()
        {
            if (m_Chest_RewardModel == null)
            {
                m_Chest_RewardModel = new Chest_RewardModel();
            }
            return m_Chest_RewardModel;
        }

        public LevelBox_LevelBoxModel GetLevelBox_LevelBoxModelInstance()
        {
            if (m_LevelBox_LevelBoxModel == null)
            {
                m_LevelBox_LevelBoxModel = new LevelBox_LevelBoxModel();
            }
            return m_LevelBox_LevelBoxModel;
        }

        public Props_DetailsModel GetProps_DetailsModelInstance()
        {
            if (m_Props_DetailsModel == null)
            {
                m_Props_DetailsModel = new Props_DetailsModel();
            }
            return m_Props_DetailsModel;
        }

        public Shop_ConfigModel GetShop_ConfigModelInstance()
        {
            if (m_Shop_ConfigModel == null)
            {
                m_Shop_ConfigModel = new Shop_ConfigModel();
            }
            return m_Shop_ConfigModel;
        }

        public Shop_RewardModel GetShop_RewardModelInstance()
        {
            if (m_Shop_RewardModel == null)
            {
                m_Shop_RewardModel = new Shop_RewardModel();
            }
            return m_Shop_RewardModel;
        }

        public Shop_PointModel GetShop_PointModelInstance()
        {
            if (m_Shop_PointModel == null)
            {
                m_Shop_PointModel = new Shop_PointModel();
            }
            return m_Shop_PointModel;
        }

        public Ladder_LadderModel GetLadder_LadderModelInstance()
        {
            if (m_Ladder_LadderModel == null)
            {
                m_Ladder_LadderModel = new Ladder_LadderModel();
            }
            return m_Ladder_LadderModel;
        }

        public Ladder_RewardModel GetLadder_RewardModelInstance()
        {
            if (m_Ladder_RewardModel == null)
            {
                m_Ladder_RewardModel = new Ladder_RewardModel();
            }
            return m_Ladder_RewardModel;
        }

        public Turntable_tableModel GetTurntable_tableModelInstance()
        {
            if (m_Turntable_tableModel == null)
            {
                m_Turntable_tableModel = new Turntable_tableModel();
            }
            return m_Turntable_tableModel;
        }

        /// <summary>
        /// Returns the timed-gift model; each row holds an ID and an int Time.
        /// </summary>
        public Timegift_TimeModel GetTimegift_TimeModelInstance()
        {
            if (m_Timegift_TimeModel == null)
            {
                m_Timegift_TimeModel = new Timegift_TimeModel();
            }
            return m_Timegift_TimeModel;
        }

        /// <summary>
        /// Returns the config model keyed by ID. GetElementById gives null for an ID with no row,
        /// so a lookup when the table asset is absent yields null instead of throwing.
        /// </summary>
        public Cannon_configModel GetCannon_configModelInstance()
        {
            if (m_Cannon_configModel == null)
            {
                m_Cannon_configModel = new Cannon_configModel();
            }
            return m_Cannon_configModel;
        }

        public Cannon_waveModel GetCannon_waveModelInstance()
        {
            if (m_Cannon_waveModel == null)
            {
                m_Cannon_waveModel = new Cannon_waveModel();
            }
            return m_Cannon_waveModel;
        }

        /// <summary>
        /// Cannon_wave and Cannon_wave2 have separate models and table files, so each parses and
        /// caches its own rows even though the two row types have the same fields.
        /// </summary>
        public Cannon_wave2Model GetCannon_wave2ModelInstance()
        {
            if (m_Cannon_wave2Model == null)
            {
                m_Cannon_wave2Model = new Cannon_wave2Model();
            }
            return m_Cannon_wave2Model;
        }

        /// <summary>
        /// Cannon_chapterModel keys its rows by ID, as Cannon_chapterModelImpl shows.
        /// </summary>
        public Cannon_chapterModel GetCannon_chapterModelInstance()
        {
            if (m_Cannon_chapterModel == null)
            {
                m_Cannon_chapterModel = new Cannon_chapterModel();
            }
            return m_Cannon_chapterModel;
        }

        /// <summary>
        /// Returns the level model keyed by ID; GetAllElements gives the rows in file order.
        /// </summary>
        public Cannon_levelModel GetCannon_levelModelInstance()
        {
            if (m_Cannon_levelModel == null)
            {
                m_Cannon_levelModel = new Cannon_levelModel();
            }
            return m_Cannon_levelModel;
        }

        /// <summary>
        /// Returns the multi-language text model, whose rows have one string field per language.
        /// </summary>
        public Language_ComparisonTableModel GetLanguage_ComparisonTableModelInstance()
        {
            if (m_Language_ComparisonTableModel == null)
            {
                m_Language_ComparisonTableModel = new Language_ComparisonTableModel();
            }
            return m_Language_ComparisonTableModel;
        }

        /// <summary>
        /// Returns the Reward_Award model; each row pairs an ID with a descIndex.
        /// </summary>
        public Reward_AwardModel GetReward_AwardModelInstance()
        {
            if (m_Reward_AwardModel == null)
            {
                m_Reward_AwardModel = new Reward_AwardModel();
            }
            return m_Reward_AwardModel;
        }

        /// <summary>
        /// Returns the theme model; each row holds asset names, nameIndex and unlockCost.
        /// </summary>
        public Theme_sheetModel GetTheme_sheetModelInstance()
        {
            if (m_Theme_sheetModel == null)
            {
                m_Theme_sheetModel = new Theme_sheetModel();
            }
            return m_Theme_sheetModel;
        }
    }
}

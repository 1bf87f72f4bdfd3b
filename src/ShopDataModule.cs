/*
 * Serves shop data from the local config tables and carries out purchases. BuyItem looks up the
 * Shop_Config and pays through billing or a currency spend chosen by getWay. OnPaid then either
 * hands the rewards out through DeliverItem or shows a failure prompt. Surprise packs depend on
 * GetWeightShopRewards running first, since the pick it stores is what DeliverItem gives. The
 * static part tracks the billing tier by games played and a limited gift whose countdown, red
 * point and seen flag all hang on GameDefine.ShopGiftExpiry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LocalModels.Bean;

/// <summary>
/// 商店数据层: shop entries (Shop_Config), their rewards and prices, and buying.
/// getWay 1 = real money (billing), 2 = diamonds, 3 = stars.
/// </summary>
public class ShopDataModule : IZDataInterface, ZEventExecute
{
    private const string Prefs_ClickStore = "Prefs_ClickStore";
    private const int Lang_PurchaseFailed = 1250;

    private static List<IAPElement> m_iapList = new List<IAPElement>();
    private static bool m_isPause;
    /// <summary>
    /// Gift seconds left at the previous UpdateOneSec, so one last event can go out when the
    /// countdown reaches zero.
    /// </summary>
    private static int m_lastGiftLeft;
    private List<Shop_Reward> m_surpriseRewards = new List<Shop_Reward>();

    public ShopDataModule()
    {
    }

    private static LocalModels.LocalModelManager LocalModelM
    {
        get { return ZEntity<LocalModels.LocalModelManager>.GetEntity(); }
    }

    #region 静态

    public static Shop_Point GetShopPointByID(int mID)
    {
        return LocalModelM.GetShop_PointModelInstance().GetElementById(mID);
    }

    /// <summary>
    /// Always a dollar sign with two decimals and a dot, whatever the device culture: 4.5 gives
    /// "$4.50".
    /// </summary>
    public static string GetPriceLanguage(float mPrice)
    {
        return "$" + mPrice.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static void InitIapLevelData(List<IAPElement> mList)
    {
        m_iapList = mList;
    }

    /// <summary>
    /// 当前计费分层: the tier whose range holds the games played, or null
    /// </summary>
    public static IAPElement GetCurIapElement()
    {
        int times = GameDataModule.GetGameTimes_Iap();
        // Ranges are inclusive and the first match wins if they overlap; with no tier loaded or
        // none matching, null is returned.
        for (int i = 0; i < m_iapList.Count; i++)
        {
            if (times >= m_iapList[i].rangMin && times <= m_iapList[i].rangMax)
            {
                return m_iapList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 限时礼包剩余秒数 (until GameDefine.ShopGiftExpiry)
    /// </summary>
    private static int GetGiftLeftSeconds()
    {
        DateTime expiry;
        // An expiry that does not parse counts as no gift, so the red point stays off.
        if (!DateTime.TryParse(GameDefine.ShopGiftExpiry, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
        {
            return 0;
        }
        // Past the expiry the difference is negative and is clamped to 0; the cast drops the
        // fractional second.
        return Math.Max(0, (int)(expiry - LocalTime.now).TotalSeconds);
    }

    public static bool isShowRedPoint
    {
        get { return GetGiftLeftSeconds() > 0; }
    }

    public static void ClickStore()
    {
        // Storing the expiry itself means a gift with a different expiry makes IsClickStore false
        // again.
        ModulePrefs.SetString(Prefs_ClickStore, GameDefine.ShopGiftExpiry);
    }

    public static bool IsClickStore()
    {
        return ModulePrefs.GetString(Prefs_ClickStore, string.Empty) == GameDefine.ShopGiftExpiry;
    }

    /// <summary>
    /// 每秒: the gift countdown while it runs, and once more when it ends
    /// </summary>
    public static void UpdateOneSec()
    {
        // While paused, m_lastGiftLeft is left as is, so the final zero event still comes after
        // resuming.
        if (m_isPause)
        {
            return;
        }
        int left = GetGiftLeftSeconds();
        // Fires while the countdown runs and on the first tick it reaches 0, sending 0 so
        // listeners can close the gift; after that nothing is sent.
        if (left > 0 || m_lastGiftLeft > 0)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ShopGiftLimitTImer, left);
        }
        m_lastGiftLeft = left;
    }

    public static void OnPause()
    {
        m_isPause = true;
    }

    public static void OnResume()
    {
        m_isPause = false;
    }

    #endregion

    public Shop_Config GetShopConfigByID(int mID)
    {
        return LocalModelM.GetShop_ConfigModelInstance().GetElementById(mID);
    }

    public Shop_Reward GetShopRewardByID(int mID)
    {
        return LocalModelM.GetShop_RewardModelInstance().GetElementById(mID);
    }

    public Item_Award GetItem_AwardByID(int mID)
    {
        return LocalModelM.GetItem_AwardModelInstance().GetElementById(mID);
    }

    public List<Shop_Config> GetShopConfigs(ShopItemType mType)
    {
        return GetShopConfigs(mType.ToString());
    }

    public void GetShopConfigs(out List<Shop_Config> mGift, out List<Shop_Config> mDiamond, out List<Shop_Config> mRemoveAD, out List<Shop_Config> mSurprise)
    {
        mGift = GetShopConfigs(ShopItemType.Gift);
        mDiamond = GetShopConfigs(ShopItemType.Diamond);
        mRemoveAD = GetShopConfigs(ShopItemType.RemoveAD);
        mSurprise = GetShopConfigs(ShopItemType.Surprise);
    }

    /// <summary>
    /// Matches shopType against the enum's name, such as "Diamond", and keeps the table's order.
    /// </summary>
    private List<Shop_Config> GetShopConfigs(string mShopType)
    {
        List<Shop_Config> list = new List<Shop_Config>();
        IList<Shop_Config> all = LocalModelM.GetShop_ConfigModelInstance().GetAllElements();
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].shopType == mShopType)
            {
                list.Add(all[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 奖励列表, rewardID "id;id;..."
    /// </summary>
    public List<Shop_Reward> GetShopRewards(string mRewardID)
    {
        List<Shop_Reward> list = new List<Shop_Reward>();
        // Each part must be an integer: "3;7" gives rewards 3 and 7, while an empty part such as a
        // trailing ';' makes int.Parse throw.
        string[] ids = mRewardID.Split(';');
        for (int i = 0; i < ids.Length; i++)
        {
            list.Add(GetShopRewardByID(int.Parse(ids[i])));
        }
        return list;
    }

    /// <summary>
    /// 惊喜礼包: one reward of the list, picked by weight; buying the pack gives this pick
    /// </summary>
    public List<Shop_Reward> GetWeightShopRewards(string mRewardID)
    {
        List<Shop_Reward> all = GetShopRewards(mRewardID);
        int total = 0;
        for (int i = 0; i < all.Count; i++)
        {
            total += all[i].weight;
        }
        // Range excludes total, so each reward wins with chance weight/total; with weights 10, 30,
        // 60 and r = 45 the subtraction goes 35, 5, -55 and the third is picked. If every weight
        // is 0 the list comes back empty.
        int r = UnityEngine.Random.Range(0, total);
        List<Shop_Reward> list = new List<Shop_Reward>();
        for (int i = 0; i < all.Count; i++)
        {
            r -= all[i].weight;
            if (r < 0)
            {
                list.Add(all[i]);
                break;
            }
        }
        m_surpriseRewards = list;
        return list;
    }

    /// <summary>
    /// 购买: pay by the entry's way, then give its rewards
    /// </summary>
    public void BuyItem(int mID)
    {
        Shop_Config config = GetShopConfigByID(mID);
        // The cost is passed negated to DoConsumption; a getWay other than 1, 2 or 3 does nothing.
        switch (config.getWay)
        {
            case 1:
                // The billing product id is "shop_" plus the entry ID; each way passes its own
                // failure text to OnPaid.
                Billing.Purchase("shop_" + mID, paid => OnPaid(config, paid, Lang_PurchaseFailed));
                break;
            case 2:
                ViewTools.DoConsumption(-config.cost, CurrencyType.Diamonds, ok => OnPaid(config, ok, 1040));
                break;
            case 3:
                ViewTools.DoConsumption(-config.cost, CurrencyType.star, ok => OnPaid(config, ok, 1041));
                break;
        }
    }

    /// <summary>
    /// Gives the entry's rewards once paid, else says why not
    /// </summary>
    private void OnPaid(Shop_Config mConfig, bool mPaid, int mFailedTextID)
    {
        if (mPaid)
        {
            DeliverItem(mConfig);
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(mFailedTextID));
        }
    }

    private void DeliverItem(Shop_Config mConfig)
    {
        // A surprise pack gives the stored pick of GetWeightShopRewards, not its whole reward
        // list; with no pick yet, that list is empty.
        List<Shop_Reward> rewards = mConfig.shopType == "Surprise" ? m_surpriseRewards : GetShopRewards(mConfig.rewardID);
        for (int i = 0; i < rewards.Count; i++)
        {
            Item_Award item = GetItem_AwardByID(rewards[i].ItemID);
            // Each reward's ItemID names an Item_Award whose type and roleID, with the reward's
            // num, decide what is granted.
            ViewTools.DoAward((AwardType)item.type, rewards[i].num, item.roleID);
        }
        HomepageGiftDataModule.AddPurchasedID(mConfig.ID);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RechargeSucess, mConfig.ID);
    }

    public string GetName()
    {
        return DataNames.ShopDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}

/*
 * Handles in-game props. Prop rows come from the Props_Details table and are read through
 * PropType-keyed getters. A per-use price ladder is parsed from each row's Price string. A shop
 * list is built from shop config rows. Buying charges currency through ViewTools.DoConsumption and
 * adds to an owned count only when the charge succeeds. Owned counts and "checked" flags persist
 * in PlayerPrefs. Per-battle use counts live only in UsedDic and feed the price lookup;
 * ClearBettleData resets them.
 */
using UnityEngine;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.NotifySystem;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using LocalModels;


public class PropsDataModule : IZDataInterface, ZEventExecute
{
	/// <summary>
	/// Gives one string per cost type; only Diamond and Star have entries.
	/// </summary>
	public static Dictionary<CostType,string> CostSpriteDic = new Dictionary<CostType, string>()
	{
		{CostType.Diamond,"jineng_zuanshi"},
		{CostType.Star,"Stars"},
	};

    /// <summary>
    /// Numeric values matter: table PropID, shop roleID and the unlock keys all compare against
    /// them, while PlayerPrefs keys use the member names.
    /// </summary>
    public enum PropType
    {
        NewCannon = 1,      //新的炮台+1
        BuffLine = 2,       //强壮的射线
        SlowTime = 3,       //慢放
        JumpCannon1 = 4,    //跳过1个炮台
        JumpCannon3 = 5,    //跳过3个炮台
        Shield = 6,         //护盾
        NONE = 7,

    }

    /// <summary>
    /// Shop getWay values are cast straight to this enum, so config must use 2 or 3.
    /// </summary>
    public enum CostType
    {
        Diamond = 2,
        Star = 3
    }



    //key
    public const string KEY_HAVE = "KeyPropHave_";
    public const string KEY_CHECK = "KeyPropCheck_";



    private List<Props_Details> _PropsList;
    private List<ShopProp> _ShopPropsList;
    /// <summary>
    /// Uses per prop for the current battle; not persisted.
    /// </summary>
    public Dictionary<PropType, int> UsedDic = new Dictionary<PropType, int>();

    public PropsDataModule()
    {
    }


    public string GetName()
    {
        return DataNames.Props;
    }


    public void OperateEvent(ZEventData eventObject)
    {
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
    }


    public GameDataModule GetGameDataModule {
        get {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }


    public ShopDataModule GetShopDataModule {
        get {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }

    public static PropsDataModule GetInstance
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props);
        }
    }

    public List<Props_Details> PropsList
    {
        get
        {
            // Loaded once on first read and cached for the module's lifetime.
            if (_PropsList == null)
            {
                _PropsList = ZEntity<LocalModelManager>.GetEntity().GetProps_DetailsModelInstance().GetAllElements().ToList();
            }
            return _PropsList;
        }
    }

    public Props_Details FindProp(PropType propType)
    {
        // Returns null for an unknown prop, so the getters below throw NullReferenceException.
        return PropsList.Find(c => c.PropID == (int)propType);
    }

    public int GetNameID(PropType propType)
    {
        return FindProp(propType).Name;
    }


    public int GetDescID(PropType propType)
    {
        return FindProp(propType).Desc;
    }


    public int GetOpen(PropType propType)
    {
        return FindProp(propType).Open;
    }


    public int GetDuration(PropType propType)
    {
        return FindProp(propType).Duration;
    }


    public int GetTimes(PropType propType)
    {
        return FindProp(propType).Times;
    }


    public int GetCoolDown(PropType propType)
    {
        return FindProp(propType).CoolDown;
    }

    public string GetIcon(PropType propType)
    {
        return FindProp(propType).Icon;
    }

    public string GetPrice(PropType propType)
    {
        return FindProp(propType).Price;
    }


    /// <summary>
    /// 使用次数对应的消费价格列表
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public List<PropPrice> GetPropPriceList(PropType propType)
    {
        List<PropPrice> list = new List<PropPrice>();
        // Price is "code|amount" entries joined by ';'; each entry's position becomes its Times
        // value.
        string[] prices = GetPrice(propType).Split(';');

        for (int i = 0; i < prices.Length; i++)
        {
            string[] price = prices[i].Split('|');
            PropPrice p = new PropPrice
            {
                Times = i,
                Type = (int.Parse(price[0]) == 1 ? CostType.Star: CostType.Diamond) ,
                Number = int.Parse(price[1])
            };
            list.Add(p);
        }

        return list;
    }



    /// <summary>
    /// 道具使用次数
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="times"></param>
    public PropPrice GetPropPrice(PropType propType, int times)
	{

        List<PropPrice> priceList = GetPropPriceList(propType);
        // Uses beyond the ladder keep the last price; for example with three entries, times 7
        // becomes 2. A negative times finds nothing and returns null.
        if (times >= priceList.Count)
            times = priceList.Count - 1;

        return priceList.Find(c => c.Times == times);
    }

    

	//道具可以立刻选中使用
	public List<ShopProp> ShopPropsList
	{
		get
		{
			if (_ShopPropsList == null)
			{
                // Built once; shop config read later is not reflected.
                _ShopPropsList = new List<ShopProp>();
                List<LocalModels.Bean.Shop_Config> shopConfigList = GetShopDataModule.GetShopConfigs(ShopItemType.Props);

                foreach (Shop_Config config in shopConfigList)
                {
                    // Each shop row links to a reward by its numeric rewardID string, then to an
                    // award item whose roleID is cast to PropType.
                    int rewardID = int.Parse(config.rewardID);
                    LocalModels.Bean.Shop_Reward reward = GetShopDataModule.GetShopRewardByID(rewardID);
                    LocalModels.Bean.Item_Award awardItem = GetShopDataModule.GetItem_AwardByID(reward.ItemID);
                    ShopProp sp = new ShopProp {
                        PType = (PropType)awardItem.roleID,
                        CType = (CostType)config.getWay,
                        Number = config.cost,
                        Icon = config.icon,
                        Desc = awardItem.describe,
                        LanguageID = awardItem.nameIndex
                    };

                    _ShopPropsList.Add(sp);
                }
            }
			return _ShopPropsList;
		}
	}


    public ShopProp FindShopProp(PropType propType)
    {
        // Null when the shop has no row for this prop; the getters below then throw.
        return ShopPropsList.Find(c => c.PType == propType);
    }



    public string GetShopIcon(PropType propType)
    {
        return FindShopProp(propType).Icon;
    }


    public CostType GetShopCType(PropType propType)
    {
        return FindShopProp(propType).CType;
    }


    public int GetShopCNumber(PropType propType)
    {
        return FindShopProp(propType).Number;
    }


    public string GetShopDesc(PropType propType)
    {
        return FindShopProp(propType).Desc;
    }

    public int GetShopLanguageID(PropType propType)
    {
        return FindShopProp(propType).LanguageID;
    }


    public class PropPrice
    {
        /// <summary>
        /// Position in the price ladder, counting from 0.
        /// </summary>
        public int Times;
        public int Number;
        public CostType Type = CostType.Star;
    }
    

	public class ShopProp
	{
        public int Number;
        public int LanguageID;
        public PropType PType = PropType.NewCannon;
		public CostType CType = CostType.Star;
        public string Icon = string.Empty;
        public string Desc = string.Empty;
	}


    //如果第一次和后面花费不同的使用次方法
    public void BuyProp(PropType propType, CostType costType, int costNum, int count, Action<bool> callBack)
    {
        // Passes the cost as a negative amount. The count is added only on success, and callBack
        // gets the same success flag afterwards.
        ViewTools.DoConsumption(-costNum, SwitchCost (costType), (bool succ) =>
        {
            if(succ)
            {
                SetPropCount(propType, count);
            }
            callBack.Invoke(succ);
        });
    }


    public void BuyProp_Shop(PropType propType, Action<bool> callBack)
    {
        BuyProp_Shop(propType, 1, callBack);
    }


    public void BuyProp_Shop(PropType propType, int count, Action<bool> callBack)
    {
        CostType costType = GetShopCType(propType);
        int costNum = GetShopCNumber(propType);
        // Total cost is unit cost times count; for example 20 diamonds for 3 props charges 60.
        BuyProp(propType, costType, costNum * count, count, callBack);
    }


    public void BuyProp(PropType propType, Action<bool> callBack)
    //道具使用方法里需求根据玩法需求改变使用次数  
    {
        // Prices by how often the prop has been used this battle; this call does not raise that
        // use count.
        BuyProp(propType, GetPropTimes(propType), callBack);
    }


    public void BuyProp(PropType propType, int times, Action<bool> callBack)
    {
        PropPrice p = GetPropPrice(propType, times);
        // Buys exactly one prop at the ladder price.
        BuyProp(propType, p.Type, p.Number, 1, callBack);
    }


    //道具个数
    public int GetPropCount(PropType propType)
    {
        // Keys use the enum name, for example "KeyPropHave_SlowTime"; a missing key reads 0.
        return PlayerPrefs.GetInt(KEY_HAVE + propType.ToString());
    }

    //增加道具个数
    public void SetPropCount(PropType propType, int count = 1)
    {
        // Adds count to the stored total instead of replacing it; a negative count subtracts.
        PlayerPrefs.SetInt(KEY_HAVE + propType.ToString(), GetPropCount(propType) + count);
    }


    //使用道具
    public void UseProp(PropType propType)
    {
        // Removes one from the stored count.
        SetPropCount(propType, -1);
    }


    //记录选中道具
    public void CheckProp(PropType propType, bool check)
    {
        PlayerPrefs.SetInt(KEY_CHECK + propType.ToString(), check ? 1 : 0);
    }


    //判断是否选中道具
    public bool IsCheckProp(PropType propType)
    {
        // Unset keys read 0, so props start unchecked.
        return PlayerPrefs.GetInt(KEY_CHECK + propType.ToString()) == 1 ? true : false;
    }

    //获取使用次数
    public int GetPropTimes(PropType propType)
    {
        int times;
        // An absent entry leaves times at 0.
        UsedDic.TryGetValue(propType, out times);
        return times;
    }

    //设置使用次数
    public void SetPropTimes(PropType propType, int count = 1)
    {
        // Adds count to the current use total, starting from 0 for a prop not yet used.
        UsedDic[propType] = GetPropTimes(propType) + count;
    }


    //删除战斗数据
    public void ClearBettleData()
    {
        // Resets every PropType, NONE included, so later lookups find an entry set to 0.
        foreach (PropType type in Enum.GetValues(typeof(PropType)))
        {
            UsedDic[type] = 0;
        }
    }


    public BuffType SwitchBuff(PropsDataModule.PropType propType)
    {
        switch (propType)
        {
            case PropType.NewCannon:
                return BuffType.NewCannon;
            case PropType.BuffLine:
                return BuffType.Line;
            case PropType.SlowTime:
                return BuffType.SlowTime;
            case PropType.JumpCannon1:
                return BuffType.JumpCannon1;
            case PropType.JumpCannon3:
                return BuffType.JumpCannon3;
            case PropType.Shield:
                return BuffType.Shield;
        }

        // NONE and any value not listed fall back to Shield.
        return BuffType.Shield;
    }


    public PropType SwitchProp(BuffType buffType)
    {
        switch (buffType)
        {
            case BuffType.NON:
                // These buffs have no prop and fall through to the Shield fallback below.
                break;
            case BuffType.doubleGold:
                break;
            case BuffType.doubleScore:
                break;
            case BuffType.shield:
                break;
            case BuffType.sprint:
                break;
            case BuffType.Line:
                return PropType.BuffLine;
            case BuffType.NewCannon:
                return PropType.NewCannon;
            case BuffType.SlowTime:
                return PropType.SlowTime;
            case BuffType.JumpCannon1:
                return PropType.JumpCannon1;
            case BuffType.JumpCannon3:
                return PropType.JumpCannon3;
            case BuffType.Shield:
                return PropType.Shield;
        }

        return PropType.Shield;
    }



    public CurrencyType SwitchCost(CostType costType)
    {
        switch (costType)
        {
            case CostType.Diamond:
                return CurrencyType.Diamonds;
            case CostType.Star:
                return CurrencyType.star;
        }

        // Only reached for a value outside the enum, which defaults to Diamonds.
        return CurrencyType.Diamonds;
    }


}

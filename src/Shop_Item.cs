/*
 * Inspector-filled holders for shop entries. ShopItem carries the shared icon, name, price, buy
 * button, bargain group and currency icon. The star and diamond variants add a label for the
 * amount received. The gift variant adds a grid, a child template and a list of child rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numPriceLabel;
    public UIButton btn;
    public GameObject group_bargain;
    public GameObject objMoneyIcon;    
}

public class Shop_Star_Item : ShopItem
{
    public UILabel numGetLabel;//获得数量
}

public class Shop_Diamon_Item : ShopItem
{
    public UILabel numGetLabel;//获得数量
}

public class Shop_Gift_Item : ShopItem
{
    public UIGrid itemGrid;
    public Shop_Gift_Child_Item childItem;
    /// <summary>
    /// Starts empty. childItem is the template that rows built for a gift are expected to follow.
    /// </summary>
    public List<Shop_Gift_Child_Item> childItemList = new List<Shop_Gift_Child_Item>();
    public UISprite picBg;
	public UISprite picRoleIconBg;
    public UISprite picSuperIcon;
    public UILabel lblSuperLabel;
	public UILabel lblSuperLabelNum;
    public UISprite picFirstItemIcon;
    public UILabel lblFirstItemCount;
}
public class Shop_Gift_Child_Item : MonoBehaviour
{
    public UISprite picBg;
    public UISprite icon;
    public UILabel numLabel;
}

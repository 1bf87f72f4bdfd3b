/*
 * Base component holding inspector-set background, title, grid and shop item; the three subclasses
 * add no members.
 */
using UnityEngine;

public class ShopContentView : MonoBehaviour
{
    public UISprite bg;
    public UILabel title;
    public UIGrid grid;

    public ShopItem shopItem;
}

public class ShopDiamonView : ShopContentView
{

}

public class ShopGiftView : ShopContentView
{

}

public class ShopStarView : ShopContentView
{

}

/// <summary>
/// Shop entry categories.
/// </summary>
public enum ShopItemType
{
    Gift = 1,
    Diamond = 2,
    RemoveAD = 3,
    Surprise = 4,
    Props = 5,
}

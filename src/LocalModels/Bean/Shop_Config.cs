/*
 * One shop entry: shopType, icon and rewardID stay raw text and the rest are ints, so a cell such
 * as true in isSuper makes the int conversion in Fill throw.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 商店: shop entries (shopType is a ShopItemType member name)
    /// </summary>
    public class Shop_Config : LocalBean, BeanBuilder
    {
        public int ID;
        public string shopType;
        public int sortIndex;
        public int isSuper;
        public string icon;
        public int cost;
        public int nameIndex;
        public int descIndex;
        public int getWay;
        public int pointID;
        public string rewardID;

        public LocalBean createBean()
        {
            return new Shop_Config();
        }

        public string GetFilename()
        {
            return "Shop_Config";
        }
    }
}

/*
 * One shop reward row of ItemID, num and weight, all ints; a blank cell leaves 0, so a missing
 * weight reads as zero.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 商店奖励: items of a shop entry
    /// </summary>
    public class Shop_Reward : LocalBean, BeanBuilder
    {
        public int ID;
        public int ItemID;
        public int num;
        public int weight;

        public LocalBean createBean()
        {
            return new Shop_Reward();
        }

        public string GetFilename()
        {
            return "Shop_Reward";
        }
    }
}

/*
 * A data row of the Box_Sheet1 table. createBean makes an empty row for a loader to fill, and
 * GetFilename gives the table's name.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 宝箱: timed boxes
    /// </summary>
    public class Box_Sheet1 : LocalBean, BeanBuilder
    {
        public int ID;
        public int rolelvl;
        public string icon;
        public int nameIndex;
        public int time;
        public int openCost;
        public int starMin;
        public int starMax;
        public int totalNum;
        public int arrLimitUp;
        public int rewardItemID;
        public string fixedRewardType;
        public string fixedNum;
        public string fixedRandID;
        public string fixedArrLimitUp;

        /// <summary>
        /// A new empty instance is returned each time, so the instance it is called on serves only
        /// as a factory.
        /// </summary>
        public LocalBean createBean()
        {
            return new Box_Sheet1();
        }

        public string GetFilename()
        {
            return "Box_Sheet1";
        }
    }
}

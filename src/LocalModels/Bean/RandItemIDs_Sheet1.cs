/*
 * One pool row; itemID and p are both kept as the raw attribute strings, unparsed, and a blank
 * cell leaves either one null.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 随机物品池: weighted item pools
    /// </summary>
    public class RandItemIDs_Sheet1 : LocalBean, BeanBuilder
    {
        public int ID;
        public string itemID;
        public string p;

        public LocalBean createBean()
        {
            return new RandItemIDs_Sheet1();
        }

        public string GetFilename()
        {
            return "RandItemIDs_Sheet1";
        }
    }
}

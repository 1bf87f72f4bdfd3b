/*
 * One reward-item row filled by attribute name: nameIndex is a plain int and describe is raw text,
 * and Fill skips attributes that match no public field.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 奖励物品: reward items
    /// </summary>
    public class Item_Award : LocalBean, BeanBuilder
    {
        public int ID;
        public int type;
        public int roleID;
        public string icon;
        public int nameIndex;
        public string describe;

        public LocalBean createBean()
        {
            return new Item_Award();
        }

        public string GetFilename()
        {
            return "Item_Award";
        }
    }
}

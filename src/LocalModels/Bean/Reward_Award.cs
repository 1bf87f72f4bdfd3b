/*
 * One row pairing ID with descIndex, both ints. A blank descIndex cell leaves 0, and Fill drops
 * any other column.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 奖励类型名称: keyed by (int)AwardType
    /// </summary>
    public class Reward_Award : LocalBean, BeanBuilder
    {
        public int ID;
        public int descIndex;

        public LocalBean createBean()
        {
            return new Reward_Award();
        }

        public string GetFilename()
        {
            return "Reward_Award";
        }
    }
}

/*
 * Holds one chest reward row with two type and value pairs; a blank cell leaves its int at 0, so
 * an unused second pair reads 0, 0.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 分数宝箱奖励
    /// </summary>
    public class Chest_Reward : LocalBean, BeanBuilder
    {
        public int ID;
        public int rewardType;
        public int rewardValue;
        public int rewardType2;
        public int rewardValue2;

        public LocalBean createBean()
        {
            return new Chest_Reward();
        }

        public string GetFilename()
        {
            return "Chest_Reward";
        }
    }
}

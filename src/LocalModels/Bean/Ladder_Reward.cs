/*
 * Holds chest, gold and diamond amounts per ID. Fill parses each with invariant culture, so a cell
 * written as 1,000 throws instead of reading 1000.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 天梯奖励
    /// </summary>
    public class Ladder_Reward : LocalBean, BeanBuilder
    {
        public int ID;
        public int chest;
        public int gold;
        public int diamond;

        public LocalBean createBean()
        {
            return new Ladder_Reward();
        }

        public string GetFilename()
        {
            return "Ladder_Reward";
        }
    }
}

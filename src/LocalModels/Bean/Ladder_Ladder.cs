/*
 * One ladder-tier row holding icon names, the tier name text, several int counts and the reward
 * values. A blank int cell stays 0 after Fill, because empty attribute values are skipped.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 天梯段位: ladder tiers
    /// </summary>
    public class Ladder_Ladder : LocalBean, BeanBuilder
    {
        public int ID;
        public string icon;
        public string icon_lv;
        public string ladderName;
        public int upgradingNum;
        public int staygradingNum;
        public int instantScore;
        public int upReward;
        public int stayReward;
        public int downReward;

        public LocalBean createBean()
        {
            return new Ladder_Ladder();
        }

        public string GetFilename()
        {
            return "Ladder_Ladder";
        }
    }
}

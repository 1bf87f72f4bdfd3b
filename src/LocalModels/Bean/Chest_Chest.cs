/*
 * One score-chest row: Fill sets NeedScore and the raw Reward text, and an empty NeedScore cell
 * leaves it at 0.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 分数宝箱: score chests
    /// </summary>
    public class Chest_Chest : LocalBean, BeanBuilder
    {
        public int ID;
        public int NeedScore;
        public string Reward;

        public LocalBean createBean()
        {
            return new Chest_Chest();
        }

        public string GetFilename()
        {
            return "Chest_Chest";
        }
    }
}

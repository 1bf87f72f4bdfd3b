/*
 * One level-box row of BoxID, LevelID and raw Rewards text. With no ID field, Fill would skip any
 * ID column in the file.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 关卡宝箱: boxes on the level path
    /// </summary>
    public class LevelBox_LevelBox : LocalBean, BeanBuilder
    {
        public int BoxID;
        public int LevelID;
        public string Rewards;

        public LocalBean createBean()
        {
            return new LevelBox_LevelBox();
        }

        public string GetFilename()
        {
            return "LevelBox_LevelBox";
        }
    }
}

/*
 * One theme row: effect, icon and background asset names are strings, and nameIndex and unlockCost
 * are ints. A blank unlockCost cell reads 0 after Fill.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 主题: keyed by (int)ThemeType
    /// </summary>
    public class Theme_sheet : LocalBean, BeanBuilder
    {
        public int ID;
        public string effName;
        public string icon;
        public int nameIndex;
        public int unlockCost;
        public string bgAtlas;
        public string bgName;
        public string effNameScene;

        public LocalBean createBean()
        {
            return new Theme_sheet();
        }

        public string GetFilename()
        {
            return "Theme_sheet";
        }
    }
}

/*
 * A chapter row with an int ID and an int name; createBean makes empty rows.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 章节
    /// </summary>
    public class Cannon_chapter : LocalBean, BeanBuilder
    {
        public int ID;
        /// <summary>
        /// name is an int here, not text.
        /// </summary>
        public int name;

        public LocalBean createBean()
        {
            return new Cannon_chapter();
        }

        public string GetFilename()
        {
            return "Cannon_chapter";
        }
    }
}

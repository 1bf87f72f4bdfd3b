/*
 * Only the ID column is read into this row; Fill skips every other attribute because no public
 * field matches it.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 特殊技能
    /// </summary>
    public class Role_skill_Special : LocalBean, BeanBuilder
    {
        public int ID;

        public LocalBean createBean()
        {
            return new Role_skill_Special();
        }

        public string GetFilename()
        {
            return "Role_skill_Special";
        }
    }
}

/*
 * One normal-skill row with skillValue kept as raw text, unparsed; a blank cell leaves it null
 * rather than an empty string.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 普通技能: value per level
    /// </summary>
    public class Role_skill_Normal : LocalBean, BeanBuilder
    {
        public int ID;
        public string skillValue;

        public LocalBean createBean()
        {
            return new Role_skill_Normal();
        }

        public string GetFilename()
        {
            return "Role_skill_Normal";
        }
    }
}

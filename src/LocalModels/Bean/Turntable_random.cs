/*
 * Only ID is kept from each row of this table; Fill ignores every other column because no public
 * field has its name.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 转盘随机
    /// </summary>
    public class Turntable_random : LocalBean, BeanBuilder
    {
        public int ID;

        public LocalBean createBean()
        {
            return new Turntable_random();
        }

        public string GetFilename()
        {
            return "Turntable_random";
        }
    }
}

/*
 * Only the ID column fills this row; Fill skips every other attribute in the table because no
 * field matches it.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 定时礼包配置
    /// </summary>
    public class Timegift_config : LocalBean, BeanBuilder
    {
        public int ID;

        public LocalBean createBean()
        {
            return new Timegift_config();
        }

        public string GetFilename()
        {
            return "Timegift_config";
        }
    }
}

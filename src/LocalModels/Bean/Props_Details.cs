/*
 * One prop row of ints plus Icon and Price as raw strings. Price is not parsed here, and a blank
 * Price cell reads null.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 道具: in-run props
    /// </summary>
    public class Props_Details : LocalBean, BeanBuilder
    {
        public int PropID;
        public int Name;
        public int Desc;
        public int Open;
        public int Duration;
        public int Times;
        public int CoolDown;
        public string Icon;
        public string Price;

        public LocalBean createBean()
        {
            return new Props_Details();
        }

        public string GetFilename()
        {
            return "Props_Details";
        }
    }
}

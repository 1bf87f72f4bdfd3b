namespace LocalModels.Bean
{
    /// <summary>
    /// 定时礼包: minutes after the last login
    /// </summary>
    public class Timegift_Time : LocalBean, BeanBuilder
    {
        public int ID;
        public int Time;

        public LocalBean createBean()
        {
            return new Timegift_Time();
        }

        public string GetFilename()
        {
            return "Timegift_Time";
        }
    }
}

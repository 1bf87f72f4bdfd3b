/*
 * Holds one level row. map, startAndEndMap and preposeID are kept as the raw attribute text,
 * unparsed, and a blank cell leaves them null.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 关卡: levels (shopID is the chapter id)
    /// </summary>
    public class Cannon_level : LocalBean, BeanBuilder
    {
        public int ID;
        public int shopID;
        public int index;
        public int name;
        public string map;
        public string startAndEndMap;
        public string preposeID;
        public string BackGroundName;

        public LocalBean createBean()
        {
            return new Cannon_level();
        }

        public string GetFilename()
        {
            return "Cannon_level";
        }
    }
}

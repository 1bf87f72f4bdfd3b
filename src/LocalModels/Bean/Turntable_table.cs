/*
 * One wheel-slot row. weight is an int while weightPiece stays raw text; blank cells leave 0 for
 * ints and null for strings.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 转盘: the wheel slots
    /// </summary>
    public class Turntable_table : LocalBean, BeanBuilder
    {
        public int ID;
        public string icon;
        public int num;
        public int type;
        public string weightPiece;
        public int weight;

        public LocalBean createBean()
        {
            return new Turntable_table();
        }

        public string GetFilename()
        {
            return "Turntable_table";
        }
    }
}

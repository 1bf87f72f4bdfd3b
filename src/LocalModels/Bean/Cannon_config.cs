/*
 * Holds one row of the Cannon_config table; Fill sets each field from the row attribute of the
 * same name and parses the two float fields with invariant culture.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 游戏配置: gameplay tuning
    /// </summary>
    public class Cannon_config : LocalBean, BeanBuilder
    {
        public int ID;
        public int limite_score;
        public int continue_time;
        public float beforBombShrinkTime;
        public float bombShrinkTime;

        public LocalBean createBean()
        {
            return new Cannon_config();
        }

        public string GetFilename()
        {
            return "Cannon_config";
        }
    }
}

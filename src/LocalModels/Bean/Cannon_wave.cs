/*
 * Holds one endless-wave row keyed by ID. The four obstacle group columns stay raw strings, and an
 * empty cell leaves its field null.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 无尽模式波次: endless waves
    /// </summary>
    public class Cannon_wave : LocalBean, BeanBuilder
    {
        public int ID;
        public string obstacleRandomGroup1;
        public string obstacleRandomGroup2;
        public string obstacleRandomGroup3;
        public string obstacleRandomGroup4;

        public LocalBean createBean()
        {
            return new Cannon_wave();
        }

        public string GetFilename()
        {
            return "Cannon_wave";
        }
    }
}

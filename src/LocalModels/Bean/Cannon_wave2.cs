/*
 * Has the same fields as Cannon_wave but is read from its own Cannon_wave2 table file; its model
 * keys rows by ID, and the first row wins for a repeated ID.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 无尽模式简单波次: endless waves after low runs
    /// </summary>
    public class Cannon_wave2 : LocalBean, BeanBuilder
    {
        public int ID;
        public string obstacleRandomGroup1;
        public string obstacleRandomGroup2;
        public string obstacleRandomGroup3;
        public string obstacleRandomGroup4;

        public LocalBean createBean()
        {
            return new Cannon_wave2();
        }

        public string GetFilename()
        {
            return "Cannon_wave2";
        }
    }
}

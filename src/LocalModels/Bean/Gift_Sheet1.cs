/*
 * One row of the Gift_Sheet1 table; GetFilename names the text asset under LocalModels that its
 * model parses on first use.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 角色模型: role prefab and star cost
    /// </summary>
    public class Gift_Sheet1 : LocalBean, BeanBuilder
    {
        public int ID;
        public int NeedStar;
        public string RoleModelName;

        public LocalBean createBean()
        {
            return new Gift_Sheet1();
        }

        public string GetFilename()
        {
            return "Gift_Sheet1";
        }
    }
}

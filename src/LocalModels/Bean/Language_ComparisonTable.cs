/*
 * One row of the multi-language text table, with one string field per language. Fill skips empty
 * attributes, so a blank language cell reads null rather than an empty string, and a column that
 * matches no field is dropped.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 多语言
    /// </summary>
    public class Language_ComparisonTable : LocalBean, BeanBuilder
    {
        public int ID;
        public string english;
        public string chinese;
        public string italian;
        public string spanish;
        public string arabic;
        public string portuguese;
        public string german;
        public string russian;
        public string japanese;
        public string korean;
        public string french;
        public string traditionalchinese;
        public string turkish;
        public string india;

        public LocalBean createBean()
        {
            return new Language_ComparisonTable();
        }

        public string GetFilename()
        {
            return "Language_ComparisonTable";
        }
    }
}

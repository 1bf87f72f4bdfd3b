/*
 * One price-point row. price is a float parsed with invariant culture, so a cell of 0.99 reads
 * 0.99 whatever the device locale is.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 计费点: real-money price points
    /// </summary>
    public class Shop_Point : LocalBean, BeanBuilder
    {
        public int ID;
        public float price;
        public int priceIndex;

        public LocalBean createBean()
        {
            return new Shop_Point();
        }

        public string GetFilename()
        {
            return "Shop_Point";
        }
    }
}

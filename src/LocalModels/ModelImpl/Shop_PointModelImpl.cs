/*
 * Ties LocalModel to Shop_Point. GetBuilder supplies a new empty Shop_Point, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_PointModelImpl : LocalModel<Shop_Point, int>
	{

		public Shop_PointModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Shop_Point();
		}

		protected override int GetBeanKey(Shop_Point bean)
		{
			return bean.ID;
		}

	}
}

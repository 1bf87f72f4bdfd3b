/*
 * Ties LocalModel to Shop_Config. GetBuilder supplies a new empty Shop_Config, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_ConfigModelImpl : LocalModel<Shop_Config, int>
	{

		public Shop_ConfigModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Shop_Config();
		}

		protected override int GetBeanKey(Shop_Config bean)
		{
			return bean.ID;
		}

	}
}

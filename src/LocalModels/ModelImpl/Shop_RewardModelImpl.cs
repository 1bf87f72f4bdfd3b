/*
 * Ties LocalModel to Shop_Reward. GetBuilder supplies a new empty Shop_Reward, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_RewardModelImpl : LocalModel<Shop_Reward, int>
	{

		public Shop_RewardModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Shop_Reward();
		}

		protected override int GetBeanKey(Shop_Reward bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Ties LocalModel to Chest_Reward. GetBuilder supplies a new empty Chest_Reward, and GetBeanKey
 * keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Chest_RewardModelImpl : LocalModel<Chest_Reward, int>
	{

		public Chest_RewardModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Chest_Reward();
		}

		protected override int GetBeanKey(Chest_Reward bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Ties LocalModel to Ladder_Reward. GetBuilder supplies a new empty Ladder_Reward, and GetBeanKey
 * keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Ladder_RewardModelImpl : LocalModel<Ladder_Reward, int>
	{

		public Ladder_RewardModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Ladder_Reward();
		}

		protected override int GetBeanKey(Ladder_Reward bean)
		{
			return bean.ID;
		}

	}
}

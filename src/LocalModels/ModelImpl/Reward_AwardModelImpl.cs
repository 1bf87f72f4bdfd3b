/*
 * Ties LocalModel to Reward_Award. GetBuilder supplies a new empty Reward_Award, and GetBeanKey
 * keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_AwardModelImpl : LocalModel<Reward_Award, int>
	{

		public Reward_AwardModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Reward_Award();
		}

		protected override int GetBeanKey(Reward_Award bean)
		{
			return bean.ID;
		}

	}
}

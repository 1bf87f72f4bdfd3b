/*
 * Ties LocalModel to Ladder_Ladder. GetBuilder supplies a new empty Ladder_Ladder, and GetBeanKey
 * keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Ladder_LadderModelImpl : LocalModel<Ladder_Ladder, int>
	{

		public Ladder_LadderModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Ladder_Ladder();
		}

		protected override int GetBeanKey(Ladder_Ladder bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Ties LocalModel to Chest_Chest. GetBuilder supplies a new empty Chest_Chest, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Chest_ChestModelImpl : LocalModel<Chest_Chest, int>
	{

		public Chest_ChestModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Chest_Chest();
		}

		protected override int GetBeanKey(Chest_Chest bean)
		{
			return bean.ID;
		}

	}
}

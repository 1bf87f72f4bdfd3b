/*
 * Ties LocalModel to Item_Award. GetBuilder supplies a new empty Item_Award, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Item_AwardModelImpl : LocalModel<Item_Award, int>
	{

		public Item_AwardModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Item_Award();
		}

		protected override int GetBeanKey(Item_Award bean)
		{
			return bean.ID;
		}

	}
}

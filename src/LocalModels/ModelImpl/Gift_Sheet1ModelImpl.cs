/*
 * Ties LocalModel to Gift_Sheet1. GetBuilder supplies a new empty Gift_Sheet1, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Gift_Sheet1ModelImpl : LocalModel<Gift_Sheet1, int>
	{

		public Gift_Sheet1ModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Gift_Sheet1();
		}

		protected override int GetBeanKey(Gift_Sheet1 bean)
		{
			return bean.ID;
		}

	}
}

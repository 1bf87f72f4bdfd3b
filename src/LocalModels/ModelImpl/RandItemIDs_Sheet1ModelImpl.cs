/*
 * Ties LocalModel to RandItemIDs_Sheet1. GetBuilder supplies a new empty RandItemIDs_Sheet1, and
 * GetBeanKey keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class RandItemIDs_Sheet1ModelImpl : LocalModel<RandItemIDs_Sheet1, int>
	{

		public RandItemIDs_Sheet1ModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new RandItemIDs_Sheet1();
		}

		protected override int GetBeanKey(RandItemIDs_Sheet1 bean)
		{
			return bean.ID;
		}

	}
}

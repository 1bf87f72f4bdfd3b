/*
 * Binds Box_Sheet1 to LocalModel: a fresh Box_Sheet1 names the table file and builds rows, and
 * each row is keyed by ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Box_Sheet1ModelImpl : LocalModel<Box_Sheet1, int>
	{

		public Box_Sheet1ModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Box_Sheet1();
		}

		protected override int GetBeanKey(Box_Sheet1 bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Table model for Turntable_table rows; it supplies new Turntable_table beans as builders and keys
 * each row by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Turntable_tableModelImpl : LocalModel<Turntable_table, int>
	{

		public Turntable_tableModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Turntable_table();
		}

		protected override int GetBeanKey(Turntable_table bean)
		{
			return bean.ID;
		}

	}
}

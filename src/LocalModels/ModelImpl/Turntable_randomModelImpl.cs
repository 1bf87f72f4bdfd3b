/*
 * Table model for Turntable_random rows; it supplies new Turntable_random beans as builders and
 * keys each row by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Turntable_randomModelImpl : LocalModel<Turntable_random, int>
	{

		public Turntable_randomModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Turntable_random();
		}

		protected override int GetBeanKey(Turntable_random bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Binds Cannon_wave2 to LocalModel: a fresh Cannon_wave2 names the table file and builds rows, and
 * each row is keyed by ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_wave2ModelImpl : LocalModel<Cannon_wave2, int>
	{

		public Cannon_wave2ModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Cannon_wave2();
		}

		protected override int GetBeanKey(Cannon_wave2 bean)
		{
			return bean.ID;
		}

	}
}

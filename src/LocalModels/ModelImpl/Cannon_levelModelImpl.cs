/*
 * Binds Cannon_level to LocalModel: a fresh Cannon_level names the table file and builds rows, and
 * each row is keyed by ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_levelModelImpl : LocalModel<Cannon_level, int>
	{

		public Cannon_levelModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Cannon_level();
		}

		protected override int GetBeanKey(Cannon_level bean)
		{
			return bean.ID;
		}

	}
}

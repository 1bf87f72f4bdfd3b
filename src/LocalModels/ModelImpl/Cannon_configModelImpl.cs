/*
 * Binds Cannon_config to LocalModel: a fresh Cannon_config names the table file and builds rows,
 * and each row is keyed by ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_configModelImpl : LocalModel<Cannon_config, int>
	{

		public Cannon_configModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Cannon_config();
		}

		protected override int GetBeanKey(Cannon_config bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Table model for Timegift_config rows; it supplies new Timegift_config beans as builders and keys
 * each row by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_configModelImpl : LocalModel<Timegift_config, int>
	{

		public Timegift_configModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Timegift_config();
		}

		protected override int GetBeanKey(Timegift_config bean)
		{
			return bean.ID;
		}

	}
}

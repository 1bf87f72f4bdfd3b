/*
 * Ties LocalModel to Cannon_wave. GetBuilder supplies a new empty Cannon_wave, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_waveModelImpl : LocalModel<Cannon_wave, int>
	{

		public Cannon_waveModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Cannon_wave();
		}

		protected override int GetBeanKey(Cannon_wave bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Ties LocalModel to LevelBox_LevelBox. GetBuilder supplies a new empty LevelBox_LevelBox, and
 * GetBeanKey keys each bean by BoxID rather than ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class LevelBox_LevelBoxModelImpl : LocalModel<LevelBox_LevelBox, int>
	{

		public LevelBox_LevelBoxModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new LevelBox_LevelBox();
		}

		protected override int GetBeanKey(LevelBox_LevelBox bean)
		{
			return bean.BoxID;
		}

	}
}

/*
 * Ties LocalModel to Role_LevelUP. GetBuilder supplies a new empty Role_LevelUP, and GetBeanKey
 * keys each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_LevelUPModelImpl : LocalModel<Role_LevelUP, int>
	{

		public Role_LevelUPModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Role_LevelUP();
		}

		protected override int GetBeanKey(Role_LevelUP bean)
		{
			return bean.ID;
		}

	}
}

/*
 * Ties LocalModel to Role_skill_Normal. GetBuilder supplies a new empty Role_skill_Normal, and
 * GetBeanKey keys each bean by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_skill_NormalModelImpl : LocalModel<Role_skill_Normal, int>
	{

		public Role_skill_NormalModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Role_skill_Normal();
		}

		protected override int GetBeanKey(Role_skill_Normal bean)
		{
			return bean.ID;
		}

	}
}

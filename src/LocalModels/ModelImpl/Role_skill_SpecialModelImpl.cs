/*
 * Ties LocalModel to Role_skill_Special. GetBuilder supplies a new empty Role_skill_Special, and
 * GetBeanKey keys each bean by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_skill_SpecialModelImpl : LocalModel<Role_skill_Special, int>
	{

		public Role_skill_SpecialModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Role_skill_Special();
		}

		protected override int GetBeanKey(Role_skill_Special bean)
		{
			return bean.ID;
		}

	}
}

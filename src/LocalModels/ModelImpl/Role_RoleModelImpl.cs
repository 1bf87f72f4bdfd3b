/*
 * Ties LocalModel to Role_Role. GetBuilder supplies a new empty Role_Role, and GetBeanKey keys
 * each bean by ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_RoleModelImpl : LocalModel<Role_Role, int>
	{

		public Role_RoleModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Role_Role();
		}

		protected override int GetBeanKey(Role_Role bean)
		{
			return bean.ID;
		}

	}
}

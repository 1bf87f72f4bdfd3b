/*
 * Declares no members of its own; everything is inherited from Role_RoleModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Role_RoleModel : Role_RoleModelImpl
    {
    }
}

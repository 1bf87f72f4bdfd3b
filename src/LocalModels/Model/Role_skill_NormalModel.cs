/*
 * Declares no members of its own; everything is inherited from Role_skill_NormalModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Role_skill_NormalModel : Role_skill_NormalModelImpl
    {
    }
}

/*
 * Declares no members of its own; everything is inherited from Role_skill_SpecialModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Role_skill_SpecialModel : Role_skill_SpecialModelImpl
    {
    }
}

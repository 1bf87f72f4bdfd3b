/*
 * Declares no members of its own; everything is inherited from Role_LevelUPModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Role_LevelUPModel : Role_LevelUPModelImpl
    {
    }
}

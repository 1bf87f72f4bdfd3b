/*
 * Declares no members of its own; everything is inherited from Cannon_configModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Cannon_configModel : Cannon_configModelImpl
    {
    }
}

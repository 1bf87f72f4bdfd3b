/*
 * Declares no members of its own; everything is inherited from Cannon_levelModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Cannon_levelModel : Cannon_levelModelImpl
    {
    }
}

/*
 * Declares no members of its own; everything is inherited from Cannon_wave2ModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Cannon_wave2Model : Cannon_wave2ModelImpl
    {
    }
}

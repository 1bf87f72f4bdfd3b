/*
 * Declares no members of its own; everything is inherited from Cannon_waveModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Cannon_waveModel : Cannon_waveModelImpl
    {
    }
}

/*
 * Declares no members of its own; everything is inherited from Ladder_LadderModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Ladder_LadderModel : Ladder_LadderModelImpl
    {
    }
}

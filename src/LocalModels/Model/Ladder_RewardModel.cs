/*
 * Declares no members of its own; everything is inherited from Ladder_RewardModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Ladder_RewardModel : Ladder_RewardModelImpl
    {
    }
}

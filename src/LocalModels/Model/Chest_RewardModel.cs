/*
 * Declares no members of its own; everything is inherited from Chest_RewardModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Chest_RewardModel : Chest_RewardModelImpl
    {
    }
}

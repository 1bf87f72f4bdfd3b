/*
 * Declares no members of its own; everything is inherited from Reward_AwardModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Reward_AwardModel : Reward_AwardModelImpl
    {
    }
}

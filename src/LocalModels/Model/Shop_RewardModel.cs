/*
 * Declares no members of its own; everything is inherited from Shop_RewardModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Shop_RewardModel : Shop_RewardModelImpl
    {
    }
}

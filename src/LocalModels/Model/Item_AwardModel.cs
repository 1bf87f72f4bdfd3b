/*
 * Declares no members of its own; everything is inherited from Item_AwardModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Item_AwardModel : Item_AwardModelImpl
    {
    }
}

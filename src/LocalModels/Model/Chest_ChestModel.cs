/*
 * Declares no members of its own; everything is inherited from Chest_ChestModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Chest_ChestModel : Chest_ChestModelImpl
    {
    }
}

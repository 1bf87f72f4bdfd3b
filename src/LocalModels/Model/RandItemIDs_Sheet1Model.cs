/*
 * Declares no members of its own; everything is inherited from RandItemIDs_Sheet1ModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class RandItemIDs_Sheet1Model : RandItemIDs_Sheet1ModelImpl
    {
    }
}

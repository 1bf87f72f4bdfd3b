/*
 * Declares no members of its own; everything is inherited from Gift_Sheet1ModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Gift_Sheet1Model : Gift_Sheet1ModelImpl
    {
    }
}

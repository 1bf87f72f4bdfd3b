/*
 * Declares no members of its own; everything is inherited from Box_Sheet1ModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Box_Sheet1Model : Box_Sheet1ModelImpl
    {
    }
}

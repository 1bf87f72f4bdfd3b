/*
 * Declares no members of its own; everything is inherited from Turntable_tableModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Turntable_tableModel : Turntable_tableModelImpl
    {
    }
}

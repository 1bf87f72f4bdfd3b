/*
 * Declares no members of its own; everything is inherited from Timegift_TimeModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Timegift_TimeModel : Timegift_TimeModelImpl
    {
    }
}

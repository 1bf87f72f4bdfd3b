/*
 * Declares no members of its own; everything is inherited from Shop_ConfigModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Shop_ConfigModel : Shop_ConfigModelImpl
    {
    }
}

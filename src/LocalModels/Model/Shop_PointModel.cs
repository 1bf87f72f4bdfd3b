/*
 * Declares no members of its own; everything is inherited from Shop_PointModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Shop_PointModel : Shop_PointModelImpl
    {
    }
}

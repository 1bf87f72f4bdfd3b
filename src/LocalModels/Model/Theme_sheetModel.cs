/*
 * Declares no members of its own; everything is inherited from Theme_sheetModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Theme_sheetModel : Theme_sheetModelImpl
    {
    }
}

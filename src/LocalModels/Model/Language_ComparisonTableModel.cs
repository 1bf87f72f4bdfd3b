/*
 * Declares no members of its own; everything is inherited from Language_ComparisonTableModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Language_ComparisonTableModel : Language_ComparisonTableModelImpl
    {
    }
}

/*
 * Declares no members of its own; everything is inherited from Props_DetailsModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Props_DetailsModel : Props_DetailsModelImpl
    {
    }
}

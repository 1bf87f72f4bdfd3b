/*
 * Declares no members of its own; everything is inherited from Cannon_chapterModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class Cannon_chapterModel : Cannon_chapterModelImpl
    {
    }
}

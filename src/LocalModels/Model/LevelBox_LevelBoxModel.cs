/*
 * Declares no members of its own; everything is inherited from LevelBox_LevelBoxModelImpl.
 */
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
    public class LevelBox_LevelBoxModel : LevelBox_LevelBoxModelImpl
    {
    }
}

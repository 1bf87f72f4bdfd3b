// Namespaces that the game's files import but take no type from; C# needs them to exist.

namespace ZFrame
{
}

namespace ZFrame.Event
{
}

namespace KSGFrame
{
}

namespace KTest
{
}

namespace Kz
{
}

namespace Invoker
{
}

namespace TalraRixGame
{
}

namespace EventTypeSpace
{
}

namespace Data
{
}

namespace Assets.Scripts.Data
{
}

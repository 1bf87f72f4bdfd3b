// Stands in for libraries the game imports but uses nothing of (PureMVC, DOTween, MasterAudio, Pool
// Manager, SimpleJson, Unity's EventSystems): only their namespaces. A namespace reaches another
// assembly only through a type in it, hence the internal marker in each.
namespace PureMVC.Interfaces
{
    internal static class NamespaceMarker
    {
    }
}

namespace PureMVC.Patterns
{
    internal static class NamespaceMarker
    {
    }
}

namespace PureMVC.NotifySystem
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}

namespace DarkTonic.MasterAudio
{
    internal static class NamespaceMarker
    {
    }
}

namespace PathologicalGames
{
    internal static class NamespaceMarker
    {
    }
}

namespace SimpleJson
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.EventSystems
{
    internal static class NamespaceMarker
    {
    }
}

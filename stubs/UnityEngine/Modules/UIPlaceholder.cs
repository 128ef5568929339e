// Stand-in for the UnityEngine.UI namespace, which the game imports but takes no type from.
namespace UnityEngine.UI
{
    internal static class NamespacePlaceholder { }
}

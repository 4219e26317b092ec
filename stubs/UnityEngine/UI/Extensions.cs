// Stand-in for the UnityEngine.UI.Extensions namespace (Unity UI Extensions); src only imports it.
namespace UnityEngine.UI.Extensions
{
    internal static class ExtensionsNamespace
    {
    }
}

// Stand-in for Curvy's FluffyUnderware.Curvy.Generator namespace (src only imports it).
namespace FluffyUnderware.Curvy.Generator
{
    internal static class GeneratorNamespace
    {
    }
}

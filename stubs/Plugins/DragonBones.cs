// Stand-in for the DragonBones runtime: the code only writes `using DragonBones;` and uses nothing from it,
// so the namespace just has to exist; a namespace exists through a type, hence the empty internal class.
namespace DragonBones
{
    internal static class NamespaceMarker
    {
    }
}

// Stand-in for the DOTween asset: the code only writes `using DG.Tweening;` and uses nothing from it, so the
// namespace just has to exist; a namespace exists through a type, hence the empty internal class.
namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}

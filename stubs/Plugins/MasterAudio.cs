// Stand-in for the Master Audio asset: the code only writes `using DarkTonic.MasterAudio;` and uses nothing
// from it, so the namespace just has to exist; a namespace exists through a type, hence the empty internal
// class.
namespace DarkTonic.MasterAudio
{
    internal static class NamespaceMarker
    {
    }
}

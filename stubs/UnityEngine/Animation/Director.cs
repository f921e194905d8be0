// Stand-in for the UnityEngine.Experimental.Director namespace (Unity is not on this machine): the
// game only names it in a using directive, so it holds one empty placeholder.
namespace UnityEngine.Experimental.Director
{
    internal static class DirectorPlaceholder { }
}

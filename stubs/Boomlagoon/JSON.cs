// Stand-in for the Boomlagoon JSON library (not available on this machine): ActivityOnlineCtl names its
// namespace in a using line but calls nothing from it (it parses with LitJson), so it holds only a
// placeholder type that makes the namespace exist.
namespace Boomlagoon.JSON
{
    internal static class Placeholder { }
}

// Stand-in for BestHTTP's SimpleJSON namespace: the game imports it and calls nothing of it, so the
// namespace holds only this empty marker.
namespace BestHTTP.SimpleJSON
{
    internal static class SimpleJSONNamespace
    {
    }
}

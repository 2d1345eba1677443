// Stand-in for the engine's UI module: the game imports its namespace but calls none of its types.
namespace UnityEngine.UI
{
    internal static class Module
    {
    }
}

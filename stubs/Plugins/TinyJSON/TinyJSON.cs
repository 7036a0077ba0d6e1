// Stand-in for the TinyJSON plug-in: the game's code only imports its namespace.
namespace TinyJSON
{
    internal static class JSON
    {
    }
}

// Stand-in for the CString plug-in (allocation-free strings): the game's code only imports its namespace.
namespace CString
{
    internal static class CStringNamespace
    {
    }
}

// Stand-in for Boo.Lang (Unity's Boo runtime library, which no registry serves): the game's code only imports its namespace.
namespace Boo.Lang
{
    internal static class BooLangNamespace
    {
    }
}

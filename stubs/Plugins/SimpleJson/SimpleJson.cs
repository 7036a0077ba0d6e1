// Stand-in for the SimpleJson plug-in (a small JSON library): the game's code only imports its namespace.
namespace SimpleJson
{
    internal static class SimpleJsonNamespace
    {
    }
}

// The socket tools' namespace, which the chat protocol imports; none of its members is used.
namespace SocktTool
{
    internal static class SocktToolNamespace
    {
    }
}

// Engine stand-in: namespaces of the engine that the game's code imports and uses nothing from.
namespace UnityEngine.AI
{
    internal static class AINamespace { }
}

namespace UnityEngine.Assertions
{
    internal static class AssertionsNamespace { }
}

namespace UnityEngine.Playables
{
    internal static class PlayablesNamespace { }
}

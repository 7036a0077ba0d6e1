// Engine stand-in: UnityEngine.Profiling.Profiler, reporting the managed heap.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool supported { get { return true; } }
        public static long usedHeapSize { get { return System.GC.GetTotalMemory(false); } }
    }
}

/*
 * Shared helper types: message severity, value clamping modes, a group path, a singleton merge
 * hook for a second loaded instance, and hooks around pool push and pop.
 */
namespace FluffyUnderware.DevTools
{
    public enum DTMessageType
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3
    }

    public enum DTValueClamping
    {
        None = 0,
        Min = 1,
        Max = 2,
        Range = 3
    }

    public interface IDTGroupParsingAttribute
    {
        string Path { get; }
    }

    public interface IDTSingleton
    {
        void MergeDoubleLoaded(IDTSingleton newInstance);
    }

    public interface IPoolable
    {
        void OnBeforePush();

        void OnAfterPop();
    }
}

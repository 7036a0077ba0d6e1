/*
 * Contracts for generator modules: resource collections expose a count and a component array,
 * loaders create and destroy components for a module and context, and request handlers return data
 * for an output slot.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public interface ICGResourceCollection
    {
        int Count { get; }

        Component[] ItemsArray { get; }
    }

    public interface ICGResourceLoader
    {
        Component Create(CGModule module, string context);

        void Destroy(CGModule module, Component obj, string context, bool kill);
    }

    public interface IExternalInput
    {
        bool SupportsIPE { get; }
    }

    public interface IOnRequestProcessing
    {
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }

    public interface IOnRequestPath : IOnRequestProcessing
    {
        float PathLength { get; }

        bool PathIsClosed { get; }
    }
}

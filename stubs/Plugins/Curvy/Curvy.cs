// Stand-in for the Curvy splines plug-in (FluffyUnderware): the types that the game's copies of its
// interfaces (Curvy/ICurvyInterpolatableMetadata.cs, Curvy/Generator/CGInterfaces.cs) name. Nothing
// in the game builds splines, so they hold nothing.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>Metadata that a spline's control point carries.</summary>
    public interface ICurvyMetadata
    {
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>A module of a Curvy generator.</summary>
    public class CGModule : MonoBehaviour
    {
    }

    /// <summary>The data that a generator's modules pass on.</summary>
    public class CGData
    {
    }

    /// <summary>A parameter of a module's request for data.</summary>
    public class CGDataRequestParameter
    {
    }

    /// <summary>A module's input slot.</summary>
    public class CGModuleInputSlot
    {
    }

    /// <summary>A module's output slot.</summary>
    public class CGModuleOutputSlot
    {
    }
}

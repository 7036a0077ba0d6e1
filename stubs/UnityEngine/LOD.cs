// Stands in for Unity's level-of-detail group: it holds the levels it is given (the renderers of
// each and the screen height below which the next level takes over); nothing is drawn.
namespace UnityEngine
{
    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public class LODGroup : Component
    {
        LOD[] lods = new LOD[0];

        public int lodCount { get { return lods.Length; } }

        public LOD[] GetLODs() { return (LOD[])lods.Clone(); }

        public void SetLODs(LOD[] value) { lods = value == null ? new LOD[0] : (LOD[])value.Clone(); }

        public void RecalculateBounds() { }
    }
}

// Stands in for Unity's level-of-detail group: it takes the levels it is given (the renderers of
// each and the screen height below which the next level takes over); nothing is drawn, so it holds none.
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
        public void SetLODs(LOD[] value) { }

        public void RecalculateBounds() { }
    }
}

// Stand-in for the DOTween plug-in (tweening): its namespace; the tweens are in Tweener.cs.
namespace DG.Tweening
{
    internal static class DOTween
    {
    }
}

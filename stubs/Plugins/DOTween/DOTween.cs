// Stand-in for the DOTween plug-in (tweening): the game's code only imports its namespace so far.
namespace DG.Tweening
{
    internal static class DOTween
    {
    }
}

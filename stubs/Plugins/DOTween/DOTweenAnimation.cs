// Stand-in for DOTween Pro's DOTweenAnimation component (a tween set up in the editor): nothing is
// drawn, so a play forward or backward only records the direction it went.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>The tween is at its end (played forward), else at its start.</summary>
        public bool isForward;

        public void DORestart(bool fromHere = false)
        {
            isForward = true;
        }

        public void DOPlayBackwards()
        {
            isForward = false;
        }
    }
}

using UnityEngine;

namespace MouseBehaviourState
{
    /// <summary>
    /// 4个状态：
    /// 1、Normal：默认情况下的状态；
    /// 2、MouseDown：按下鼠标时的状态；
    /// 3、MouseUp：抬起鼠标时的状态；
    /// 4、MouseDownAndMove：鼠标按下并移动的状态。
    /// </summary>
    public enum MouseState { Normal, MouseDown, MouseUp, MouseDownAndMove };
}

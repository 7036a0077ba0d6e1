/*
 * UI event kinds. Mouse phases run from 0 to 9, with separate values for starting, continuing and
 * ending a drag, and change follows at 10.
 */
namespace FenreLin.UI
{
    /// <summary>
    /// Zenretec UI事件类型
    /// </summary>
    public enum UIEventType
    {
        mouseDown = 0,
        mouseUp = 1,
        mouseEnter = 2,
        mouseExit = 3,
        mouseClick = 4,
        mousePress = 5,
        mouseStartDrag = 6,
        mouseDrag = 7,
        mouseEndDrag = 8,
        mouseMove = 9,
        /// <summary>
        /// 当值改变时
        /// </summary>
        change = 10,
    }
}

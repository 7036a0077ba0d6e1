/// <summary>
/// 键盘状态
/// </summary>
public enum keyboardState
{
    /// <summary>
    /// Zero is the default, so a fresh field reads as normal until a dialog or keyboard is shown.
    /// </summary>
    normal = 0,
    showDialog = 1,
    showKeyboard = 2
}

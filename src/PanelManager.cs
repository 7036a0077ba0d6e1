using UnityEngine;

/// <summary>
/// The Lua side's panel factory; Lua reaches it through LuaHelper.GetPanelManager.
/// </summary>
public class PanelManager : MonoBehaviour
{
}

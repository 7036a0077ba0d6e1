using UnityEngine;

/// <summary>
/// Holder of the server's Lua patches. The patches themselves run through LuaManager.DoString
/// (VersionManager.CheckNewVersion).
/// </summary>
public class LuaPatchManager : MonoBehaviour
{
}

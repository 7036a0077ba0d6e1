/*
 * The first read of Instance reads the shortcut table once and keys each row by its id; later
 * reads reuse that map.
 */
using System.Collections.Generic;

/// <summary>The shortcut phrases (emoticons) of the chat, from the table Settings/ShortcutTable.</summary>
public class ShortManager
{
    private static ShortManager instance;
    private readonly Dictionary<int, ShortcutData> shortcuts = new Dictionary<int, ShortcutData>();

    public static ShortManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShortManager();
                // A row whose id repeats an earlier one replaces it.
                foreach (ShortcutData data in ReadTable.ReadArray<ShortcutData>("ShortcutTable"))
                {
                    instance.shortcuts[data.id] = data;
                }
            }
            return instance;
        }
    }

    public ShortcutData GetShortData(int id)
    {
        ShortcutData data;
        // An unknown id leaves data at its type's default value, which is what is returned.
        shortcuts.TryGetValue(id, out data);
        return data;
    }
}

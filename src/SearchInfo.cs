using UnityEngine;

/// <summary>
/// What the player looks for: its id, the name shown, the kind of search and its data; the key it
/// is searched by (searchkey) or, when known, its position (targetPos).
/// </summary>
public class SearchInfo
{
    public int id;
    public string showName;
    public SearchType searchType;
    public object data;
    public string searchkey;
    public Vector3 targetPos;

    public SearchInfo(int id, string showName, SearchType searchType, object data)
    {
        this.id = id;
        this.showName = showName;
        this.searchType = searchType;
        this.data = data;
    }
}

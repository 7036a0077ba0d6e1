using CustomData.Map;
using UnityEngine;

/// <summary>
/// The outdoor world around the player: it places the player where the server joined them and
/// keeps track of the area (a square of areaSize world units) that Reference stands in, which is
/// the area the game's messages are sent for, and keeps the terrain's chunks around the player.
/// </summary>
public class MapManager : MonoBehaviour
{
    public static MapManager main;

    /// <summary>The object the map follows, the player.</summary>
    public static Transform Reference;

    /// <summary>The side of one area in world units.</summary>
    public static int areaSize = 64;

    /// <summary>How many areas around the centre the game's messages reach, on each side.</summary>
    public int MAP_RADIUS = 1;

    /// <summary>While paused (the app is in the background) the map does not follow Reference.</summary>
    public bool IsPause { get; set; }

    public bool IsLoaded { get; private set; }

    /// <summary>The corner of the area the map is centred on.</summary>
    public WorldPos CenterArea { get; private set; }

    /// <summary>How many chunks around the player's chunk the terrain is kept, on each side.</summary>
    public int chunkRadius = 1;

    /// <summary>The corner of the chunk the player was last in.</summary>
    private WorldPos playerChunk;

    void Awake()
    {
        main = this;
        World.Initialize(transform);
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
        World.DestroyAll();
    }

    void Update()
    {
        if (IsLoaded && !IsPause)
        {
            UpdateMap(false);
        }
    }

    /// <summary>
    /// The corner of the size-wide chunk that holds pos, rounded down on each axis:
    /// (70, 3, -5) with size 64 gives (64, 0, -64).
    /// </summary>
    public static WorldPos GetNearestChunkPos(Vector3 pos, int size)
    {
        return new WorldPos(
            Mathf.FloorToInt(pos.x / size) * size,
            Mathf.FloorToInt(pos.y / size) * size,
            Mathf.FloorToInt(pos.z / size) * size);
    }

    /// <summary>Starts the outdoor map where the player joined: Reference is put there and the map centred on it.</summary>
    public void StartLoadingMap(SocktProtocol.WcUserPos.MoveData data)
    {
        Vector3 position = data.GetCurrentPosition();
        Debug.Log("[MapManager.StartLoadingMap] user " + data.user_id + " at " + position);
        if (Reference != null)
        {
            Reference.position = position;
            Reference.eulerAngles = data.GetRotation();
        }
        CenterArea = GetNearestChunkPos(position, areaSize);
        IsLoaded = true;
        IsPause = false;
        playerChunk = GetNearestChunkPos(position, Chunk.chunkSize);
        World.SetChunksAround(position, chunkRadius);
    }

    /// <summary>Centres the map on the area that holds pos, so the users and movers of that area are the ones the messages reach.</summary>
    public void UpdateUsersInChunk(Vector3 pos)
    {
        CenterArea = GetNearestChunkPos(pos, areaSize);
        IsLoaded = true;
    }

    /// <summary>Centres the map on Reference's area when it has changed, or always when forced.</summary>
    public void UpdateMap(bool force)
    {
        if (Reference == null)
        {
            return;
        }
        WorldPos area = GetNearestChunkPos(Reference.position, areaSize);
        if (force || !area.Equals(CenterArea))
        {
            CenterArea = area;
            IsLoaded = true;
        }
        WorldPos chunk = GetNearestChunkPos(Reference.position, Chunk.chunkSize);
        if (force || !chunk.Equals(playerChunk))
        {
            playerChunk = chunk;
            World.SetChunksAround(Reference.position, chunkRadius);
        }
    }

    /// <summary>The corners of the areas the game's messages reach: MAP_RADIUS areas around the centre on each side.</summary>
    public WorldPos[] GetMessgeRange()
    {
        var areas = new System.Collections.Generic.List<WorldPos>();
        for (int x = -MAP_RADIUS; x <= MAP_RADIUS; x++)
        {
            for (int z = -MAP_RADIUS; z <= MAP_RADIUS; z++)
            {
                areas.Add(new WorldPos(CenterArea.x + x * areaSize, 0, CenterArea.z + z * areaSize));
            }
        }
        return areas.ToArray();
    }

    /// <summary>Whether pos is in one of the areas the game's messages reach.</summary>
    public bool InMessageRange(Vector3 pos)
    {
        WorldPos area = GetNearestChunkPos(pos, areaSize);
        return Mathf.Abs(area.x - CenterArea.x) <= MAP_RADIUS * areaSize && Mathf.Abs(area.z - CenterArea.z) <= MAP_RADIUS * areaSize;
    }
}

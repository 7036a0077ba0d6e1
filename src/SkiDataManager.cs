/// <summary>The ski game's data: the room the user skis in.</summary>
public class SkiDataManager
{
    public SkiRoomInfo roomInfo;
}

/// <summary>A ski room.</summary>
public class SkiRoomInfo
{
    public int room_id;
}

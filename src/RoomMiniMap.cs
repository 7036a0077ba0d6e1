/// <summary>The match room's minimap (shown or hidden as a whole).</summary>
public class RoomMiniMap : SingletonBehaviour<RoomMiniMap>
{
}

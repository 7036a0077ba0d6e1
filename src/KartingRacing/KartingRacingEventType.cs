namespace KartingRacing
{
    /// <summary>The karting events of the EventDispatcher.</summary>
    public enum KartingRacingEventType
    {
        GAME_END_AND_FREE_CAMERA,
        RACE_GAME_REQUEST_JOIN_TEAM
    }
}

public enum WcDroneTaxi
{
    /// <summary>
    /// takeOff is 0. takeOff2 and landing2 are separate members.
    /// </summary>
    takeOff,
    landing,
    takeOff2,
    applyTakeOff,
    landing2,
    applyLanding,
    hostTransmit
}

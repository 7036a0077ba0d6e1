public enum WcRacing
{
    /// <summary>
    /// The values are implicit from 0. racingEnd, newRacingEnd and racingEnd1 are three distinct
    /// values.
    /// </summary>
    racingStart,
    racingEnd,
    newRacingEnd,
    timeOut,
    getRanking,
    reward,
    trackCoins,
    getRaceConfig,
    ready,
    startGame,
    loadingTimeOut,
    getRoomUserCount,
    setBestTime,
    getSingleRacingReward,
    getCoinsNumber,
    racingEnd1,
    fuelOver,
    relay
}

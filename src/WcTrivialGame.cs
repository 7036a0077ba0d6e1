public enum WcTrivialGame
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. getQuestions is the default.
    /// </summary>
    getQuestions,
    cancel1v1Challenge,
    quitChallenge,
    answer,
    completeChallenge,
    newChallenge1v1,
    startChallenge1v1,
    rejectChallenge1v1,
    realTimeIntegral1v1,
    checkChallenge1,
    trivialChallengeTimeOut,
    expired,
    userOffline,
    getLastMelee,
    /// <summary>
    /// The melee and team challenge members follow the 1v1 members in value, so inserting one among
    /// them shifts every value after it.
    /// </summary>
    meleeStart,
    checkTimeIsUp,
    joinMelee,
    cancelMelee,
    realTimeIntegralMelee,
    getLastTeamChallenge,
    sponsorATeamChallenge,
    challengeYourTeam,
    acceptTeamChallenge,
    haveATeamChallenge,
    joinTeamChallenge,
    exitTeamChallenge,
    startTeamChallenge,
    cancelTeamChallenge,
    realTimeIntegralTeam,
    teamResidueCount,
    ignoreChallenge
}

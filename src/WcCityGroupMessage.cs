public enum WcCityGroupMessage
{
    /// <summary>
    /// readMessage2 is 0 and comes before readMessage1 in value, so the digit suffixes do not
    /// follow value order.
    /// </summary>
    readMessage2,
    cityGroup,
    cityUserList1,
    stateCityUser,
    receiveMessage,
    readMessage1,
    getUnreadMessages
}

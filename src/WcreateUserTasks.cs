public enum WcreateUserTasks
{
    getTasks,
    /// <summary>
    /// The @ only lets the contextual keyword be used as a name. The member's name is set.
    /// </summary>
    @set
}

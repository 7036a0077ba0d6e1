public enum USER_IDENTITY
{
    /// <summary>
    /// STUDENT is 0, so default(USER_IDENTITY) is STUDENT, not NORMAL.
    /// </summary>
    STUDENT,
    TEACHER,
    NORMAL
}

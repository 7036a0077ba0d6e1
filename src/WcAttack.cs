public enum WcAttack
{
    /// <summary>
    /// attack is 0 and is the default.
    /// </summary>
    attack,
    getHurt,
    lossSomething,
    enableCatch,
    loseHatred
}

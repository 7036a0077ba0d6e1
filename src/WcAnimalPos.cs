public enum WcAnimalPos
{
    /// <summary>
    /// foundAnimal is 0 and is the default.
    /// </summary>
    foundAnimal,
    control,
    animalMoving,
    releaseAnimal,
    createNpcMover
}

/*
 * Result codes of a use attempt, with Successful at 6 rather than 0.
 */
namespace CalteNex
{
    public enum UseResult
    {
        NoProp = 0,
        DataError = 1,
        ErrorTarget = 2,
        OutRange = 3,
        EnergyNotEnough = 4,
        InCD = 5,
        Successful = 6,
        AmountNotEnough = 7,
    }
}

/*
 * Skill and debuff kinds; each enum starts with No at 0.
 */
namespace NormeRa
{
    public enum SkillType
    {
        No,
        Plunder,
    }

    public enum DebuffType
    {
        No,
        Vertigo,
        Deceleration,
        HitFly,
    }
}

/// <summary>
/// What a walking NPC or an animal is doing; sent with each pose.
/// </summary>
public enum NpcRoleBehavior
{
    None,
    Idle,
    Move,
    Walk,
    Run,
    Jump,
    Sitdowm,
    Drink
}

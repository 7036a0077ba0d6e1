namespace TutoralEmitter
{
/// <summary>
/// Values are implicit, 0 to 2, so add new members only at the end.
/// </summary>
public enum ShotType
{
	NormalPhysics = 0,//类型 普通抛物线物理轨迹
    UseTargetPoint,  //类型 不用物理轨迹 用发射点直接跳到目标点
	SimulateRealPhysicsPath, //类型 模拟真实物理轨迹
}
}

/*
 * Three soldier states, Idle 0, Equip 1 and Cheer 2, implicitly numbered.
 */
using UnityEngine;

namespace TutoralEmitter
{
public enum ZenretecSoldierState
{
	Idle,
	Equip,
	Cheer
}
}

/*
 * Trigger handler that makes a roaming NPC react to objects touching its child collider. While a
 * collider stays inside, at most one reaction is applied every 0.5 s of real time. The rules in
 * interactiveList are checked in order, and the first one whose layer mask and tag list match the
 * other object wins. That rule either sends the NPC into a motion state heading roughly away from
 * the object, forces it back to Idle, or makes it follow the object, all through the
 * MobileNPCController on the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using IxreDex;

/// <summary>
/// 移动npc交互脚本
/// 从移动NPC状态列表中随机挑选状态
/// 判断交互npc可运行的状态
/// </summary>
public class MobileNPCInteractive : MonoBehaviour
{
    /// <summary>
    /// Rules are tested in array order; only the first match is applied per check.
    /// </summary>
    public Interactive[] interactiveList;

    /// <summary>
    /// Real-time stamp of the last applied rule; it only moves when a rule matched, so contacts
    /// that match nothing do not start the 0.5 s wait.
    /// </summary>
    private float lastInteractiveTime;

    void OnDestroy()
    {
        interactiveList = null;
    }

    /// <summary>
    /// 检测碰撞到指定Layer或物体上触犯
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerStay(Collider other)
    {
        if (interactiveList == null || interactiveList.Length == 0)
        {
            return;
        }

        // The controller is read from the parent on every call, so this object must sit under the
        // NPC's transform.
        MobileNPCController mobileNPCController = transform.parent.GetComponent<MobileNPCController>();
        if (mobileNPCController == null)
        {
            return;
        }

        // 0.5秒一次
        if (Time.realtimeSinceStartup - lastInteractiveTime < 0.5f)
        {
            return;
        }

        // The layer index becomes a single-bit mask so it can be ANDed with each rule's LayerMask
        // value; layer 8, for example, becomes 256.
        int layer = 1 << other.gameObject.layer;
        string objTag = other.gameObject.tag;

        // A null or empty tagList accepts any tag, so only the layer is tested for that rule.
        for (int i = 0; i < interactiveList.Length; i++)
        {
            // Layer和Tag都在检测列表中
            if ((interactiveList[i].layers.value & layer) != 0 &&
                (interactiveList[i].tagList == null ||
                 interactiveList[i].tagList.Count == 0 ||
                 interactiveList[i].tagList.Contains(objTag)))
            {
                if (!interactiveList[i].follow)
                {
                    // A rule whose animation is No acts as a stop: the NPC is set to Idle for 5 s
                    // at speed ratio 1, unless it is already idle.
                    if (interactiveList[i].animation != SynchronizationBehavior.BehaviourState.No)
                    {
                        // 设置动作状态.
                        Vector3 direction = transform.position - other.transform.position;
                        // Removing the vertical part keeps the away-from-other direction on the
                        // ground plane.
                        direction.y = 0;
                        direction.Normalize();
                        Quaternion rotation = Quaternion.identity;
                        // When both positions coincide horizontally there is no away direction, so
                        // forward is turned by a random 0 to 359 degrees; otherwise the away
                        // direction is turned by -60 to 59 degrees, since the int Random.Range
                        // excludes its maximum.
                        if (direction == Vector3.zero)
                        {
                            rotation.eulerAngles = Vector3.up * Random.Range(0, 360);
                            direction = Vector3.forward;
                        }
                        else
                        {
                            rotation.eulerAngles = Vector3.up * Random.Range(-60, 60);
                        }
                        direction = rotation * direction;

                        mobileNPCController.SetMotionState(interactiveList[i].animation, interactiveList[i].time, direction, interactiveList[i].speedIncrease);
                    }
                    else if (mobileNPCController.CurrentState != SynchronizationBehavior.BehaviourState.Idle)
                    {
                        mobileNPCController.SetMotionState(SynchronizationBehavior.BehaviourState.Idle, 5f, Vector3.zero, 1f);
                    }
                }
                else
                {
                    // Follow mode passes the rule's distance, animation, speed ratio and time
                    // straight to the controller.
                    mobileNPCController.Follow(other.transform, interactiveList[i].followDistance, null, interactiveList[i].animation, interactiveList[i].speedIncrease, interactiveList[i].time);
                }

                lastInteractiveTime = Time.realtimeSinceStartup;

                break;
            }
        }
    }

    /// <summary>
    /// Inspector-editable reaction rule; its values are handed unchanged to SetMotionState or
    /// Follow.
    /// </summary>
    [System.Serializable]
    public class Interactive
    {
        /// <summary>
        /// 要碰撞的Layer
        /// </summary>
        public LayerMask layers;
        /// <summary>
        /// 要碰撞的物体的Tag
        /// </summary>
        public List<string> tagList;
        /// <summary>
        /// 是否跟随碰撞的物体
        /// </summary>
        public bool follow;
        /// <summary>
        /// 跟随的距离
        /// </summary>
        public float followDistance;
        /// <summary>
        /// 状态
        /// </summary>
        public SynchronizationBehavior.BehaviourState animation;
        /// <summary>
        /// 渐变时间
        /// </summary>
        public float time;
        /// <summary>
        /// 加速比
        /// </summary>
        public float speedIncrease;
    }
}

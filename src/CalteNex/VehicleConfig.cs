using System.Collections.Generic;
using UnityEngine;

namespace CalteNex
{
    /// <summary>
    /// How a vehicle sits under its rider (Resources "Config/VehicleConfig", by "Kind_level"; "No" is
    /// on foot): the controller's capsule (centre, height, radius), the vehicle's place and angles,
    /// its sounds (start, idle loop, run loop) and its effects (idle, jump, run, light).
    /// </summary>
    public class VehicleConfig
    {
        public float[] center = new float[3];
        public float height;
        public float radius;
        public float[] position = new float[3];
        public float[] angles = new float[3];
        public string[] sounds;
        public List<List<string>> vfxs;

        public Vector3 GetCenter
        {
            get { return ToVector3(center); }
        }

        public Vector3 GetPosition()
        {
            return ToVector3(position);
        }

        public Vector3 GetAngels()
        {
            return ToVector3(angles);
        }

        private static Vector3 ToVector3(float[] v)
        {
            return v == null || v.Length < 3 ? Vector3.zero : new Vector3(v[0], v[1], v[2]);
        }
    }

    /// <summary>
    /// A prop held in the hand: its item, its data (PropManager) and the speed of what it throws.
    /// A prop of its own kind overrides the checks, the answers and the effect; this one accepts
    /// every target, leaves the answers to the holder and aims at the ray's hit. Its effect: an
    /// attacking prop hits the target, else the nearest other player within its range of the
    /// point on the target layers, and the hit goes to the server of the game the player is in
    /// (CTFAttack: the flag game's, or the battle royale's with the prop's damage).
    /// </summary>
    public class PropBase : MonoBehaviour
    {
        public MelvaVo.ItemData attribute;
        public PropData propData;
        public float speed;
        public bool isAI;

        public virtual bool PropFuction(bool isInitiative, Transform user, RoleType role, int targetLayer, int ignoreLayer, Vector3 targetPosition, Transform target)
        {
            Debug.Log("[PropBase.PropFuction] " + attribute.id + " used by " + user.name + " at " + targetPosition);
            if (propData == null || propData.attack_type != PropType.Attack || ZenretecCreate.main == null)
            {
                return true;
            }
            ZenretecPlayer attacker = user.GetComponent<ZenretecPlayer>();
            ZenretecPlayer hit = target == null ? null : target.GetComponent<ZenretecPlayer>();
            if (target == null)
            {
                float nearest = float.MaxValue;
                foreach (Collider collider in Physics.OverlapSphere(targetPosition, propData.range, targetLayer & ~ignoreLayer))
                {
                    ZenretecPlayer player = collider.GetComponent<ZenretecPlayer>();
                    if (player != null && player != attacker && Vector3.Distance(targetPosition, collider.transform.position) < nearest)
                    {
                        nearest = Vector3.Distance(targetPosition, collider.transform.position);
                        hit = player;
                    }
                }
            }
            if (attacker == null || hit == null || attacker.Body.attribute == null || hit.Body.attribute == null)
            {
                return true;
            }
            int itemId = int.Parse(attribute.id);
            switch (ZenretecCreate.main.CurrentModule)
            {
                case ZenretecCreate.Module.CTFGame:
                case ZenretecCreate.Module.CTFTrainMode:
                    SocketManager.Instance.SendNetworkMessage(new CTFGameSpace.CTFAttack(attacker.Body.attribute.id, hit.Body.attribute.id, itemId, CTFGameManager.GameID, ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.CTFTrainMode));
                    break;
                case ZenretecCreate.Module.BattleRoyale:
                    SocketManager.Instance.SendNetworkMessage(new CTFGameSpace.CTFAttack(attacker.Body.attribute.id, hit.Body.attribute.id, itemId, BRPlayerManager.Instance.RoomId, (int)propData.attack_type, propData.damage, 0));
                    break;
            }
            return true;
        }

        public virtual bool UseFeedback(UseResult result, Transform user, Vector3 targetPosition, int layer)
        {
            return false;
        }

        public virtual bool UseFeedback(UseResult result, Transform user, RaycastHit target)
        {
            return false;
        }

        public virtual bool Check(Transform user, Vector3 targetPosition, int layer)
        {
            return true;
        }

        public virtual bool Check(Transform user, RaycastHit target)
        {
            return true;
        }

        public virtual Vector3 GetTargetPosition(RaycastHit target)
        {
            return target.point;
        }
    }

    /// <summary>
    /// A prop's row in Resources "Config/PropConfig": how it attacks, its range (how far from its
    /// point it hits; 0: re-held after its cooldown) and the damage of its hit.
    /// </summary>
    public class PropData
    {
        public string id;
        public PropType attack_type;
        public float range;
        public int damage;
    }

    public enum PropType
    {
        Attack = 0,
        Consume = 1,
    }

    /// <summary>Who uses a prop: the player's body, or an object acting for it.</summary>
    public enum RoleType
    {
        Body = 0,
        Other = 1,
    }
}

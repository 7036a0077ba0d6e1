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

    /// <summary>A prop held in the hand.</summary>
    public class PropBase : MonoBehaviour
    {
        public MelvaVo.ItemData attribute;
    }
}

// Engine stand-in: the Animator. Nothing is animated: it holds its integer and float parameters and
// the state each layer was last told to play, and answers from them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<int, string> playing = new Dictionary<int, string>();

        public float speed { get; set; } = 1f;
        public int layerCount { get; set; } = 1;

        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        public void Play(string stateName) { Play(stateName, 0); }
        public void Play(string stateName, int layer, float normalizedTime = 0f)
        {
            playing[layer < 0 ? 0 : layer] = stateName;
        }

        /// <summary>The state last played on the layer (null before any).</summary>
        public string GetPlaying(int layer = 0)
        {
            string s;
            return playing.TryGetValue(layer, out s) ? s : null;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string s = GetPlaying(layerIndex);
            return s == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { name = s }, weight = 1f } };
        }
    }

    /// <summary>Frustum planes of a camera, and the box test against them.</summary>
    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            // In the camera's space each side plane goes through the eye, its normal pointing inwards.
            Quaternion q = camera.transform.rotation;
            Vector3 p = camera.transform.position;
            float tanV = (float)System.Math.Tan(camera.fieldOfView * System.Math.PI / 360.0), tanH = tanV * camera.aspect;
            return new[]
            {
                new Plane(q * new Vector3(1f, 0f, tanH), p),
                new Plane(q * new Vector3(-1f, 0f, tanH), p),
                new Plane(q * new Vector3(0f, 1f, tanV), p),
                new Plane(q * new Vector3(0f, -1f, tanV), p),
                new Plane(q * Vector3.forward, p + q * Vector3.forward * camera.nearClipPlane),
                new Plane(q * -Vector3.forward, p + q * Vector3.forward * camera.farClipPlane),
            };
        }

        /// <summary>True when the box is not wholly behind any plane.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal, e = bounds.extents;
                float r = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
                if (plane.GetDistanceToPoint(bounds.center) + r < 0f)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

using UnityEngine;

namespace WelvoNor
{
    /// <summary>A food in the hand: its model, and how it sits at the hand's prop bone.</summary>
    public class Food : MonoBehaviour
    {
        public FoodsType type;
        public FoodData data;
        public Vector3 localPosition;
        public Vector3 localAngles;
        public Vector3 loacalScale = Vector3.one;

        /// <summary>Takes the food away (destroyImmediately: at once, else at the frame's end).</summary>
        public void Dispose(bool destroyImmediately)
        {
            if (destroyImmediately)
                DestroyImmediate(gameObject);
            else
                Destroy(gameObject);
        }
    }
}

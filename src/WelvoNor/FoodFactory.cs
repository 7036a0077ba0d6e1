/*
 * Builds a hand-held food object for a food type and gives it its type and data.
 */
using UnityEngine;

namespace WelvoNor
{
    /// <summary>Makes a food's model ("Models/Foods/&lt;type&gt;") for a player's hand.</summary>
    public static class FoodFactory
    {
        public static Food GetFood(FoodsType type, FoodData data, ZenretecPlayer player)
        {
            GameObject prefab = ResourceManager.Load<GameObject>("Models/Foods/" + type);
            // With no prefab at that path, an empty object named after the type is made.
            GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject(type.ToString());
            // A Food already on the prefab is reused rather than added twice.
            Food food = obj.GetComponent<Food>() ?? obj.AddComponent<Food>();
            food.type = type;
            food.data = data;
            return food;
        }
    }
}

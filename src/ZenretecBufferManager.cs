/*
 * Turns each used item's server reply into a timed buff, with the food's data read from the
 * reply's JSON. Update then pays due ticks into energy every frame and drops each buff once its
 * end time passes.
 */
using System.Collections.Generic;
using UnityEngine;
using WelvoNor;

/// <summary>
/// The local player's buffs from the items used: a drink recovers energy_recover_each energy every
/// time_interval seconds for time_duration seconds, energy_recover in all.
/// </summary>
public class ZenretecBufferManager : SingletonBehaviour<ZenretecBufferManager>
{
    /// <summary>
    /// The running state of one buff, kept against Time.time.
    /// </summary>
    public class UserBuffer
    {
        public FoodData food;
        public float endTime;
        public float nextTime;
        public int recovered;
    }

    public readonly List<UserBuffer> buffers = new List<UserBuffer>();

    /// <summary>The energy the buffs gave.</summary>
    public int energy;

    public void AddUserBuffer(SocktProtocol.WcItemProcess.ReceiveUseItem result)
    {
        FoodData food = result == null || result.code == null ? null : Json.DeserializeJson<FoodData>(result.code.data);
        if (food == null)
        {
            return;
        }
        // The first tick comes one interval after use, and the buff ends time_duration seconds
        // after use.
        buffers.Add(new UserBuffer { food = food, endTime = Time.time + food.time_duration, nextTime = Time.time + food.time_interval });
        Debug.Log("[ZenretecBufferManager.AddUserBuffer] energy " + food.energy_recover + " over " + food.time_duration + "s");
    }

    void Update()
    {
        // The loop runs backwards so that RemoveAt does not skip the next entry.
        for (int i = buffers.Count - 1; i >= 0; i--)
        {
            UserBuffer buffer = buffers[i];
            // A tick is paid while it is due, not past endTime, and until the total is reached; a
            // slow frame catches up several ticks. Example: energy_recover 10, energy_recover_each
            // 4, interval 2, duration 6 gives 4, 4 and 2 at seconds 2, 4 and 6.
            while (Time.time >= buffer.nextTime && buffer.nextTime <= buffer.endTime && buffer.recovered < buffer.food.energy_recover)
            {
                int add = Mathf.Min(buffer.food.energy_recover_each, buffer.food.energy_recover - buffer.recovered);
                buffer.recovered += add;
                energy += add;
                // A step of at least 1 second keeps the loop finite when time_interval is 0.
                buffer.nextTime += Mathf.Max(buffer.food.time_interval, 1);
            }
            if (Time.time >= buffer.endTime)
            {
                buffers.RemoveAt(i);
            }
        }
    }
}

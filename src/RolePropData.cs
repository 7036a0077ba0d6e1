using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A prop's data in a game mode: the layers it hits and ignores (masks), the energy it costs, the
/// speed of what it throws, where it sits in the hand ("x,y,z"), how far it reaches and its
/// cooldown in seconds.
/// </summary>
public class RolePropData
{
    public int id;
    public int target_layer;
    public int ignore_layer;
    public int energy;
    public float speed;
    public float effective_distance;
    public float cd;
    public string hold_local_position;
    public string hold_local_scale;
    public string hold_local_euler_angles;

    /// <summary>A game mode's props table (Resources, a list of RolePropData) by id; empty when it is missing.</summary>
    public static Dictionary<int, RolePropData> ReadTable(string path)
    {
        var table = new Dictionary<int, RolePropData>();
        TextAsset text = ResourceManager.Load<TextAsset>(path);
        if (text != null)
        {
            foreach (RolePropData data in JsonConvert.DeserializeObject<List<RolePropData>>(text.text))
            {
                table[data.id] = data;
            }
        }
        return table;
    }

    /// <summary>"x,y,z" as a vector; an empty or short text gives zero.</summary>
    public Vector3 SwitchVector(string text)
    {
        string[] parts = string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
        if (parts.Length < 3)
        {
            return Vector3.zero;
        }
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}

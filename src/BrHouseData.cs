using UnityEngine;

/// <summary>A house of the battle royale map (Resources "Config/BattleRoyale/BrHouseConfig"): its model's name, id, place and angles.</summary>
public class BrHouseData
{
    public int id;
    public string name;
    public float[] position = new float[3];
    public float[] euler_angles = new float[3];

    public Vector3 GetPosition()
    {
        return new Vector3(position[0], position[1], position[2]);
    }

    public Vector3 GetEulerAngles()
    {
        return new Vector3(euler_angles[0], euler_angles[1], euler_angles[2]);
    }
}

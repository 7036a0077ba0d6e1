using System;
using UnityEngine;

/// <summary>A model of the story board: the picture it belongs to, its prefab's name and where it stands.</summary>
[Serializable]
public class BasicModelData : ICloneable
{
    public int picId;
    public string modelName;
    public float x;
    public float y;
    public float z;

    public object Clone()
    {
        return MemberwiseClone();
    }

    public Vector3 GetModelPos()
    {
        return new Vector3(x, y, z);
    }
}

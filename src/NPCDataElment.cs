using UnityEngine;

/// <summary>
/// The plain data of an NPC or a marked place of the world: its name, city, position and object.
/// </summary>
public class NPCDataElment
{
    public string name;
    public int cityId;
    public Vector3 position;
    public GameObject obj;
}

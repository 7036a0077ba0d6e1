using UnityEngine;

/// <summary>A CTF buff station: the next buff the server named for it, and that buff's object while it shows.</summary>
public class CTFBufferStation : MonoBehaviour
{
    public int id;
    public BufferNext nextBuffer;
    public GameObject buffObj;
}

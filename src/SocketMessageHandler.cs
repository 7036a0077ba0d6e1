/*
 * Empty abstract MonoBehaviour base that adds only a protected parameterless constructor.
 */
using UnityEngine;


public abstract class SocketMessageHandler : MonoBehaviour
{
    /// <summary>
    /// 协议接受
    /// </summary>
    protected SocketMessageHandler()
    {

    }


}

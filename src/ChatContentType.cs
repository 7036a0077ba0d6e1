/*
 * Base chat content view; Refresh and Clear are empty virtual hooks.
 */
using SocktProtocol.Chat3D;
using UnityEngine;

public class ChatContentType : MonoBehaviour {

    public virtual void Refresh(ChatMsg msg) {

    }

    public virtual void Clear() {

    }

}

/*
 * Collection scopes All, Volume and Children, numbered 0 to 2.
 */
using UnityEngine;

namespace UnityEngine.AI
{
    public enum CollectObjects
    {
        All,
        Volume,
        Children,
    }
}

/*
 * Callback type that takes a single GameObject and returns nothing.
 */
using UnityEngine;

namespace FenreLin.UI
{
    public delegate void ButtonEvent(GameObject obj);
}

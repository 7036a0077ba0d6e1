/*
 * Defines three model categories, Main, Sub and Partial, valued 0 to 2.
 */
using UnityEngine;

namespace MapEditorSpace
{
    public enum ModelType
    {
        Main,
        Sub,
        Partial,
    }
}

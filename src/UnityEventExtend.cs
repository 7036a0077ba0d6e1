/*
 * Parameterless UnityEvent type that DropDownExtend uses for OnShow and OnHide.
 */
using UnityEngine;
using UnityEngine.Events;
public class UnityEventExtend : UnityEvent { }

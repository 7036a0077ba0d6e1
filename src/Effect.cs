using UnityEngine;

/// <summary>An effect that EffectManager made: its object.</summary>
public class Effect
{
    public GameObject obj;
}

/// <summary>The animation of a minimap icon (its Animator's "Type").</summary>
public enum ItemEffect
{
    None
}

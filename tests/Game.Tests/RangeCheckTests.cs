/*
 * Checks RangeCheck.HasInRange against a CharacterController 3 units away on a named layer: radius
 * 3 reaches it, radius 2 does not, another layer misses it, and as a trigger no layer list finds
 * it.
 */
using UnityEngine;
using Xunit;

public class RangeCheckTests : Scene
{
    [Fact]
    public void SolidCollidersOfTheLayerAreInRangeAndTriggersAreNot()
    {
        var zenretec = new GameObject("zenretec", typeof(CharacterController)) { layer = LayerMask.NameToLayer("Zenretec") };
        zenretec.transform.position = new Vector3(0f, 0f, 3f);
        Assert.True(RangeCheck.HasInRange(Vector3.zero, 3f, "Zenretec"));
        Assert.False(RangeCheck.HasInRange(Vector3.zero, 3f, "NPC"));
        Assert.False(RangeCheck.HasInRange(Vector3.zero, 2f, "Zenretec"));

        zenretec.GetComponent<CharacterController>().isTrigger = true;
        Assert.False(RangeCheck.HasInRange(Vector3.zero, 3f, new[] { "NPC", "Zenretec" }));
    }
}

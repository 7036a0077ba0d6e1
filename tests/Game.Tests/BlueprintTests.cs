/*
 * Starts a House blueprint in the InstanceGame01 scene and builds it block by block. The blueprint
 * lays out eight cubes named Cube_a_b_c, whose middle index is the layer. Hits carry only a cube's
 * collider, so checking and building need no real cast. An upper cube stays a trigger until every
 * cube below it is built. The last cube of all opens CommonTips, which the test closes because the
 * login fixture is shared.
 */
using MapCopySpace;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The blueprint game instance: a blueprint's layers, built block by block.</summary>
public class BlueprintTests : IClassFixture<LoginFixture>
{
    readonly LoginFixture app;

    public BlueprintTests(LoginFixture app)
    {
        this.app = app;
    }

    static RaycastHit Hit(string cube)
    {
        return new RaycastHit { collider = BlueprintController.Instance.transform.Find(cube).GetComponent<Collider>() };
    }

    [Fact]
    public void EachLayerIsSolidOnceTheOneBelowIsBuiltAndTheLastBlockEndsTheBlueprint()
    {
        SceneManager.LoadScene("InstanceGame01");
        app.RunUntil(() => BlueprintController.Instance != null, 5);
        BlueprintController.Instance.InitBlueprint(null, new GameInstanceConfigData { target = "House" });
        Transform blueprint = BlueprintController.Instance.transform;
        Assert.Equal(8, blueprint.childCount);
        Assert.False(blueprint.Find("Cube_0_0_0").GetComponent<BoxCollider>().isTrigger);
        Assert.True(blueprint.Find("Cube_0_1_0").GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(BluePrintState.Normal, BlueprintController.Instance.OnCheckBlueprintBluck(Hit("Cube_0_1_0")));

        foreach (string cube in new[] { "Cube_0_0_0", "Cube_0_0_1", "Cube_1_0_0" })
        {
            BlueprintController.Instance.OnCreateBlueprintBluck(Hit(cube));
        }
        Assert.True(blueprint.Find("Cube_0_1_0").GetComponent<BoxCollider>().isTrigger);
        // The fourth ground cube completes layer 0. This turns layer 1 solid and moves its cubes
        // to the Chunk layer, and a built cube then checks as NotBuild.
        BlueprintController.Instance.OnCreateBlueprintBluck(Hit("Cube_1_0_1"));
        Assert.False(blueprint.Find("Cube_0_1_0").GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(LayerMask.NameToLayer("Chunk"), blueprint.Find("Cube_1_1_1").gameObject.layer);
        Assert.Equal(BluePrintState.NotBuild, BlueprintController.Instance.OnCheckBlueprintBluck(Hit("Cube_1_0_1")));

        foreach (string cube in new[] { "Cube_0_1_0", "Cube_0_1_1", "Cube_1_1_0", "Cube_1_1_1" })
        {
            Assert.Null(UIManager.Instance.GetPlaneGameObject("CommonTips"));
            BlueprintController.Instance.OnCreateBlueprintBluck(Hit(cube));
        }
        Assert.NotNull(UIManager.Instance.GetPlaneGameObject("CommonTips"));
        UIManager.Instance.DestroyPlane(PanelEnum.CommonTips, true);
    }
}

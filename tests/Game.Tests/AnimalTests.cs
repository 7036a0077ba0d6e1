using UnityEngine;
using Xunit;

/// <summary>The farm animals of the 3D world, kept in step between the clients by the server.</summary>
public class AnimalTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public AnimalTests(WorldFixture app)
    {
        this.app = app;
    }

    static Transform Cow()
    {
        RoleControl cow = AnimalMoveControl.instance.GetComponentInChildren<RoleControl>();
        return cow != null && cow.name == "Models/Farm/Cow_9001" ? cow.transform : null;
    }

    [Fact]
    public void AnAnimalIsFoundMovedByItsMasterThenControlledAndMovedByAnother()
    {
        // The server's cow is made where it stands, reported found, and this client, its master, walks it.
        app.RunUntil(() => Cow() != null, 10);
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcAnimalPos.foundAnimal\"", "\"model_id\":9001"), 10);
        // An idle animal sets off on a one in three chance every few seconds: a long wait keeps that from failing the test.
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcAnimalPos.animalMoving\"", "\"model_name\":\"Farm/Cow\""), 90);

        // Another player takes control: the cow now only takes the poses it is sent, one a frame.
        app.Send("{\"cmd\":\"WcAnimalPos.control\",\"model_id\":9001,\"user_id\":99}");
        app.RunUntil(() => Cow().GetComponent<RoleControl>().onMaster == 99, 10);
        app.Send("{\"cmd\":\"WcAnimalPos.animalMoving\",\"list\":[{\"model_id\":9001,\"model_name\":\"Farm/Cow\",\"pos_list\":[[7000,0,8000,0,90000,0,1]]}]}");
        app.RunUntil(() => Cow().position == new Vector3(7f, 0f, 8f), 10);
        Assert.Equal(NpcRoleBehavior.Idle, Cow().GetComponent<RoleControl>().behaviorState);
    }
}

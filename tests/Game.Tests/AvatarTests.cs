/*
 * Runs frames of the shared WorldFixture with RunUntil to check the local avatar's states,
 * vehicles, parachute drop and drinks, and several world helpers: the thrown-prop arc, model
 * fades, the sky clock and the drone taxi heartbeat. Input reaches the avatar through
 * Input.SetAxis, and server messages through app.Send. Results are read back from the avatar's
 * components or from what the server received. Because every test uses the same world, a test that
 * changes shared state (a wall, the parachute speed, the sky time, an event listener) undoes it in
 * a finally block.
 */
using System.Collections.Generic;
using MelvaVo;
using SynchronizationBehavior;
using UnityEngine;
using Xunit;

/// <summary>The local player's avatar in the world: its states, vehicles, parachute, drinks, and the
/// world's thrown props, fades, sky clock and drone taxi.</summary>
public class AvatarTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public AvatarTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>
    /// Looked up on each use rather than cached, so every test sees the avatar that
    /// CharacterControl.main currently holds.
    /// </summary>
    static ZenretecPlayer Me
    {
        get { return CharacterControl.main.me; }
    }

    static ItemData Bike
    {
        // InitData(null) runs before the lookup so the item table is loaded whichever test comes
        // first; the ride test expects item "40001" to appear as a vehicle named "Bike_1".
        get
        {
            ItemManager.main.InitData(null);
            return ItemManager.main.GetItemDataById("40001");
        }
    }

    bool Ride(ItemData item)
    {
        // The nullable flag tells "no answer yet" apart from a refusal; if the callback never came
        // within the five seconds of frames, result.Value would throw and fail the test.
        bool? result = null;
        Me.Props.SetUseProp(item, true, true, ok => result = ok);
        app.RunUntil(() => result != null, 5);
        return result.Value;
    }

    [Fact]
    public void TheAvatarRunsSitsAndRidesWithTheVehiclesAnimationsAndSounds()
    {
        // Both conditions are needed before moving: the behaviour must be Idle and the props
        // component enabled.
        app.RunUntil(() => Me.Behavior.State == BehaviourState.Idle && Me.Props.enabled, 5);
        // Holding the vertical axis at 1 drives the Run state; setting it back to 0 returns to
        // Idle.
        Input.SetAxis("Vertical", 1f);
        app.RunUntil(() => Me.Behavior.State == BehaviourState.Run, 5);
        Input.SetAxis("Vertical", 0f);
        app.RunUntil(() => Me.Behavior.State == BehaviourState.Idle, 5);
        // Sitting down is accepted on foot; the same call must be refused once the avatar rides.
        Assert.True(Me.Behavior.SitDown());
        Assert.Equal(BehaviourState.SitDown, Me.Behavior.State);

        // Sixteen zero bytes are written to sounds/bike_run.mp3 under persistentDataPath so the
        // vehicle's run sound has a file to find; only its path is checked later.
        string sounds = System.IO.Path.Combine(Application.persistentDataPath, "sounds");
        System.IO.Directory.CreateDirectory(sounds);
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(sounds, "bike_run.mp3"), new byte[16]);
        Assert.True(Ride(Bike));
        Assert.Equal("Bike_1", Me.Props.Vehicle.name);
        // Riding widens the character controller's radius to 0.6; getting off brings it back to
        // 0.3.
        Assert.Equal(0.6f, Me.GetComponent<CharacterController>().radius);
        Assert.False(Me.Behavior.SitDown());
        Input.SetAxis("Vertical", 1f);
        app.RunUntil(() => Me.Behavior.State == BehaviourState.Run, 5);
        Input.SetAxis("Vertical", 0f);
        // No frame runs between releasing the axis and these checks, so the run animation and the
        // looping sound of the Run state are still current.
        Assert.Equal("BikeRun", Me.Props.Vehicle.GetComponentInChildren<Animator>().GetPlaying());
        Assert.True(Me.Behavior.audioSource.loop);
        Assert.True(PlaySound.IsPlaying(Me.Behavior.audioSource, "sounds/bike_run.mp3"));

        bool? off = null;
        Me.Props.SetUseProp(0, ok => off = ok);
        // The wait needs both the success callback and the vehicle being gone.
        app.RunUntil(() => off == true && Me.Props.Vehicle == null, 5);
        Assert.Equal(0.3f, Me.GetComponent<CharacterController>().radius);
    }

    [Fact]
    public void AVehicleIsRefusedWhereThereIsNoSpace()
    {
        // A CharacterController one unit above the avatar takes the space a vehicle needs, so the
        // ride must be refused and the avatar stays on foot.
        var wall = new GameObject("Wall", typeof(CharacterController));
        wall.transform.position = Me.transform.position + Vector3.up;
        try
        {
            Assert.False(Ride(Bike));
            Assert.False(Me.Props.OnVehicle);
        }
        finally
        {
            Object.DestroyImmediate(wall);
        }
    }

    [Fact]
    public void ResetToTheSkyThePlayerComesDownUnderTheParachute()
    {
        // At speed 200 the descent ends well inside the ten-second waits.
        CharacterControl.main.parachuteSpeed = 200f;
        try
        {
            // The reset names this user and the landing spot [3,1,4]; the avatar must open the
            // parachute, land exactly there and return to Idle.
            app.Send("{\"cmd\":\"WcUserPos.resetUserToSky\",\"user_id\":" + SocketFixture.UserId + ",\"user_pos\":[3.0,1.0,4.0]}");
            app.RunUntil(() => Me.transform.Find("Parachute") != null, 10);
            Assert.True(Me.isOnParachute);
            Assert.Equal(BehaviourState.Parachute_1_Open, Me.Behavior.State);
            app.RunUntil(() => !Me.isOnParachute, 10);
            // The flag clearing and the parachute object going away are waited for separately, so
            // neither is assumed to happen in the same frame.
            app.RunUntil(() => GameObject.Find("Parachute") == null, 5);
            Assert.Equal(new Vector3(3f, 1f, 4f), Me.transform.position);
            Assert.Equal(BehaviourState.Idle, Me.Behavior.State);
        }
        finally
        {
            CharacterControl.main.parachuteSpeed = 5f;
        }
    }

    [Fact]
    public void DrinkingAColaGivesItsBuffWhenItIsOver()
    {
        // The buff's JSON gives 5 energy per tick over 0.2 seconds with no interval; the test
        // checks only the total gain of 5 once the buffer list is empty.
        var result = new SocktProtocol.WcItemProcess.ReceiveUseItem
        {
            code = new SocktProtocol.WcItemProcess.CODE { data = "{\"energy_recover\":5,\"energy_recover_each\":5,\"time_duration\":0.2,\"time_interval\":0}" }
        };
        Me.Props.Drink(result);
        Assert.Equal(BehaviourState.Drink, Me.Behavior.State);
        Assert.NotNull(Me.Body.prop.GetComponentInChildren<WelvoNor.Food>());
        // Read before DrinkOver, so the final check compares against the energy before the buff.
        int energy = ZenretecBufferManager.Instance.energy;
        Me.Props.DrinkOver();
        Assert.Equal(BehaviourState.Idle, Me.Behavior.State);
        app.RunUntil(() => ZenretecBufferManager.Instance.buffers.Count == 0 && Me.Body.prop.GetComponentInChildren<WelvoNor.Food>() == null, 5);
        Assert.Equal(energy + 5, ZenretecBufferManager.Instance.energy);
    }

    [Fact]
    public void AThrownPropFliesAnArcToItsTargetAndCallsBack()
    {
        var stone = new GameObject("Stone");
        try
        {
            int calls = 0;
            float top = 0f;
            var move = stone.AddComponent<ParabolaMove2>();
            move.ParabolaProp(new Vector3(6f, 0f, 0f), 12f, Vector3.one * 2f, () => calls++);
            // The highest y seen across frames is tracked inside the wait, since the end position
            // alone cannot show an arc; the landing is accepted within half a unit of x = 6, and
            // the peak must exceed 0.2.
            app.RunUntil(() => { top = Mathf.Max(top, stone.transform.position.y); return calls > 0; }, 5);
            Assert.True(stone.transform.position.x > 5.5f && stone.transform.position.x < 6.5f && top > 0.2f, stone.transform.position + " top " + top);
            // The scale reaching 2 is waited for after the landing, and the callback count must
            // still be 1.
            app.RunUntil(() => stone.transform.localScale == Vector3.one * 2f, 2);
            Assert.Equal(1, calls);
        }
        finally
        {
            Object.DestroyImmediate(stone);
        }
    }

    [Fact]
    public void AModelFadesOutThenIn()
    {
        var model = new GameObject("Model", typeof(MeshRenderer));
        var model2 = new GameObject("Model2", typeof(MeshRenderer));
        try
        {
            var material = new Material(Shader.Find("Standard"));
            material.SetFloat("_DiscardRange", 1f);
            model.GetComponent<MeshRenderer>().material = material;
            GameObject faded = null;
            ModelFade.FadeOut(model, m => faded = m);
            app.RunUntil(() => faded == model, 5);
            // Read again from the renderer rather than from the local variable, so the check sees
            // whichever material the renderer now holds.
            material = model.GetComponent<MeshRenderer>().material;
            Assert.Equal(0f, material.GetFloat("_DiscardRange"), 3);
            ModelFade.FadeIn(model);
            app.RunUntil(() => model.GetComponent<MeshRenderer>().material.GetFloat("_DiscardRange") >= 0.9f, 5);

            // The distance fade (ModelFadeV2) fades out over its frames too.
            GameObject fadedV2 = null;
            ModelFadeV2.FadeOut(model2, m => fadedV2 = m);
            // After one Player.Run the callback must not have come yet, which shows the V2 fade
            // spreads over several frames before it reports model2.
            Player.Run(1, 10);
            Assert.Null(fadedV2);
            app.RunUntil(() => fadedV2 == model2, 5);
        }
        finally
        {
            Object.DestroyImmediate(model);
            Object.DestroyImmediate(model2);
        }
    }

    [Fact]
    public void TheSkyClockHoldsASetHourAndRunsByItself()
    {
        var hours = new List<object>();
        var sky = TOD_Sky.Instance;
        // Keyed on this test object, so the finally block removes exactly this listener.
        EventDispatcher.Instance.AddEventListener(CommonEventType.GET_SKY_TIME, this, info => hours.Add(info.Data));
        try
        {
            // A static time of 13 must pin the hour and reach the event; -1 releases the clock,
            // after which the hour has to pass 13.02 by itself.
            TOD_Time.main.SetStaticTime(13f);
            app.RunUntil(() => sky.Cycle.Hour == 13.0, 5);
            Assert.Contains(13.0, hours);
            TOD_Time.main.SetStaticTime(-1f);
            app.RunUntil(() => sky.Cycle.Hour > 13.02, 5);
        }
        finally
        {
            EventDispatcher.Instance.RemoveEventListener(CommonEventType.GET_SKY_TIME, this);
            TOD_Time.main.SetStaticTime(15f);
        }
    }

    [Fact]
    public void TheDroneTaxiSendsItsHeartbeatAndEndsWhenTheHeartbeatStops()
    {
        var drone = new GameObject("Drone", typeof(Drone), typeof(DroneSync));
        var sync = drone.GetComponent<DroneSync>();
        sync.SyncOn(Me);
        // The four-decimal position checks the move1 output, which holds three decimals rounded
        // down: 1.2349 becomes 1.234 and -1.2341 becomes -1.235.
        Me.transform.position = new Vector3(1.2349f, 0f, -1.2341f);
        app.RunUntil(() => app.ServerGot("WcDroneTaxi.hostTransmit", "\"userid\":" + SocketFixture.UserId), 5);
        app.RunUntil(() => app.ServerGot("WcUserPos.move1", "2.0,8.0,3.0,1.0,1.234,0.0,-1.235"), 5);
        sync.SyncOff(new DroneManager.WcDroneTaxiTakeOff { user_id = SocketFixture.UserId });
        app.RunUntil(() => app.ServerGot("WcDroneTaxi.landing"), 5);
        // After the landing, one heartbeat update is made and no more; the drone object must then
        // be destroyed within eight seconds.
        sync.UpdateHeart();
        app.RunUntil(() => drone == null, 8);
    }
}

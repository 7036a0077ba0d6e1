/*
 * Drives pointer, mouse-button and scroll-wheel input through the test player loop and checks
 * three components: the age dial's drag and snap, ZenretecTouch's long press, and Zoom's change to
 * the main camera's field of view. Input values are set on Input just before each
 * PlayerLoop.RunFrame, so that frame reads them.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs driven by the pointer, mouse and scroll wheel: the age dial, the long press, the camera zoom.</summary>
public class InputJobsTests : Scene
{
    [Fact]
    public void AgeDialDraggedAndReleasedSelectsTheAgeAndSnaps()
    {
        var login = Object.Instantiate(Resources.Load<GameObject>("Perfabs/UI/Panel/LoginPlane"));
        // The Register child is switched on so the dial inside it is active.
        login.transform.Find("Register").gameObject.SetActive(true);
        var dial = login.GetComponentInChildren<Register_choose_age>();
        PlayerLoop.RunFrame();
        // After one frame only the first two labels and the last one are filled.
        Assert.Equal(new[] { "1", "2", "", "", "", "", "", "99" }, dial.textList.ConvertAll(t => t.GetComponent<Text>().text));

        Input.mousePosition = new Vector3(100, 0, 0);
        Input.SetMouseButton(0, true);
        dial.OnPointerDown(new PointerEventData(null));
        // The pointer is pressed at x 100 and then moved in three frames to 130, 160 and 190.
        for (int x = 130; x <= 190; x += 30)
        {
            Input.mousePosition = new Vector3(x, 0, 0);
            PlayerLoop.RunFrame();
        }
        Input.SetMouseButton(0, false);
        dial.OnPointerUp(new PointerEventData(null));
        // After release, at least two frames run, then more until isStart clears, up to 100 frames
        // of 20 ms each, so the snap can finish.
        for (int i = 0; i < 100 && (i < 2 || dial.isStart); i++)
        {
            Thread.Sleep(20);
            PlayerLoop.RunFrame();
        }

        Assert.False(dial.isStart);
        Assert.Equal(4, dial.ChooseAge_Value.age);
        Assert.Equal(135, dial.currentAngle);
        // The wheel's z rotation is the snapped angle plus offsetAngle, to three places.
        Assert.Equal(135 + dial.offsetAngle, dial.lunpan.eulerAngles.z, 3);
        Assert.Equal("4", dial.textList[3].GetComponent<Text>().text);
    }

    [Fact]
    public void PointerHeldOverHalfASecondRaisesLongPress()
    {
        var go = new GameObject("Touch");
        var touch = go.AddComponent<ZenretecTouch>();
        int raised = 0;
        touch.OnLongPress += data => raised++;
        touch.OnPointerDown(new PointerEventData(null) { pointerPress = go });
        PlayerLoop.RunFrame();
        Assert.Equal(0, raised);

        // 600 ms passes the half second; the frame before the wait raises nothing.
        Thread.Sleep(600);
        PlayerLoop.RunFrame();
        Assert.Equal(1, raised);
        Assert.True(touch.IsLongPress);
    }

    [Fact]
    public void ScrollWheelZoomsTheMainCameraByTwoWithinItsBounds()
    {
        var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Zoom").AddComponent<Zoom>();
        var seen = new List<float>();
        foreach (var wheel in new[] { -0.1f, -0.1f, 0f, 0.1f })
        {
            Input.SetAxis("Mouse ScrollWheel", wheel);
            PlayerLoop.RunFrame();
            seen.Add(cam.fieldOfView);
        }
        // At 101 a further widening leaves it at 101, and at 2 a further narrowing leaves it at 2.
        cam.fieldOfView = 101f;
        Input.SetAxis("Mouse ScrollWheel", -0.1f);
        PlayerLoop.RunFrame();
        float top = cam.fieldOfView;
        cam.fieldOfView = 2f;
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        PlayerLoop.RunFrame();
        // Reset so later frames read no scroll.
        Input.SetAxis("Mouse ScrollWheel", 0f);

        // Starting from the camera's default 60, a wheel of -0.1 widens the view by 2 and 0.1
        // narrows it by 2: 60→62→64→64→62.
        Assert.Equal(new[] { 62f, 64f, 64f, 62f }, seen);
        Assert.Equal(101f, top);
        Assert.Equal(2f, cam.fieldOfView);
    }
}

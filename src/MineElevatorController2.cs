/*
 * Runs the mine elevator sequence by chaining the mover's and door's completion events and a
 * dispatcher loading-over message. When loading is over, the controller waits 4 seconds and then
 * starts the move with true. When the door closes with the player inside, it clears the
 * main-plane-top flag and starts the move with false after 0.5 seconds. When a move with false
 * ends outside 3D, it enters the scene. Static flags set on trigger exit decide which of these
 * branches run.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using FenreLin.Event;
using DG.Tweening;

public class MineElevatorController2 : MonoBehaviour
{
	public MeshRenderer mr;
    public MineElevatorMove elevatorMove;

    public MineElevatroDoor elevatorDoor;
    public MineElevatorLoadingPlane mineElevatorPlane;
    public Camera cam;
    void Start()
    {
        cam.enabled = true;
        // These handlers are removed in OnDestroy, so any new subscription here needs a matching
        // removal there.
        elevatorMove.MineElevatorEvent += ElevatorMoveOver;
        elevatorDoor.MineElevatorDoorEvent += ElevatorDoorCloseOver;
        EventDispatcher.Instance.AddEventListener(CommonEventType.MINEELEVATOR_LOADING_OVER, this, OnloadingOver);
    }
    private void OnloadingOver(EventMessage info)
    {
        // Invoke looks the method up by its string name, so renaming WaitSomeTime stops this call
        // with no compile error.
        Invoke("WaitSomeTime", 4);
    }
    private void WaitSomeTime()
    {
        elevatorMove.StartElevatorMove(true);
    }
    void ElevatorDoorCloseOver(bool isopen)
    {
        // Only close events are handled; open events fall through with no effect.
        if (!isopen)
        {
            if (elevatorMove.inElevator)
            {
                if (MineElevatorMananger.Instance != null)
                {
                    MineElevatorMananger.Instance.SetMainPlaneTop(false);
                }
                Invoke("WaitMove", 0.5f);
            }
            else
            {
                // A door that closes while no one is inside is reopened at once, so the elevator
                // never leaves empty.
                elevatorDoor.OpenDoor();
            }
        }
    }

    void ElevatorMoveOver(bool isdown)
    {
        if (isdown)
        {
            // Both flags must hold, so the door stays shut after a true move unless the player is
            // inside and in3d is still set.
            if (elevatorMove.inElevator && MineElevatorMananger.in3d)
            {
                elevatorDoor.OpenDoor();
            }
        }
        else
        {
            // OnTriggerExit clears in3d, so Test runs only after the local player has left the
            // trigger.
            if (!MineElevatorMananger.in3d)
            {
                Test();
            }
        }
    }
    private void OnDestroy()
    {
        elevatorMove.MineElevatorEvent -= ElevatorMoveOver;
        elevatorDoor.MineElevatorDoorEvent -= ElevatorDoorCloseOver;
        mineElevatorPlane.gameObject.SetActive(false);
        EventDispatcher.Instance.RemoveAllEventListener(this);
    }
    void OnTriggerEnter(Collider other)
    {
        ZenretecPlayer player = other.transform.GetComponent<ZenretecPlayer>();
        if (player != null && player.Controller != null && player.Attribute.id == UserManager.current.ID)
        {
        }
    }
    void OnTriggerExit(Collider other)
    {
        ZenretecPlayer player = other.transform.GetComponent<ZenretecPlayer>();
        // The local player is the one whose attribute id equals the current user's ID, so other
        // players passing through change nothing.
        if (player != null && player.Controller != null && player.Attribute.id == UserManager.current.ID)
        {
            cam.enabled = false;
            MineElevatorLoadingPlane.inMineWorld = true;
            MineElevatorMananger.in3d = false;
            if (MineElevatorMananger.Instance != null)
            {
                MineElevatorMananger.Instance.SetMainPlaneTop(true);
            }
        }
    }
    void WaitTime()
    {
        ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Zenretec3D);
    }
    private void WaitMove()
    {
        if (MineElevatorMananger.Instance != null)
        {
            MineElevatorMananger.Instance.SetMainPlaneTop(false);
        }
        elevatorMove.StartElevatorMove(false);
        if (elevatorMove.inElevator)
        {
            // The camera is turned back on only when the player is still inside at the moment the
            // move starts.
            cam.enabled = true;
        }
    }
    void Test()
    {
        ZenretecPlayer player = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID);
        if (player != null)
        {
            // The player's attribute is stored on the manager before EnterScene runs, and the
            // module switch comes after both.
            MineElevatorMananger.mySelfdata = player.Attribute;
            MineElevatorMananger.Instance.EnterScene();
            ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Zenretec3D);
        }
    }
}

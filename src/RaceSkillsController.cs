/*
 * Applies pickup effects to the car carrying this component and exposes the boost input to other
 * code. Prop events from RacePropsTrigger start one of three force or rotation coroutines, and
 * isPropsLock drops any new prop until the running one ends. A second overload, keyed by user id,
 * plays jump, nitrogen and wheel-friction effects on a child car. Update copies the "SpeedUp" axis
 * into a static field that GetSkillPara returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;

public class RaceSkillsController : MonoBehaviour {

    public static RaceSkillsController main;
    private Rigidbody rb;

    private bool isPropsLock;
    private static float accelerator;

    void Awake() {
        main = this;
        rb = GetComponent<Rigidbody>();
        RacePropsTrigger.propsOutput += PropsOutput;
    }

    public void OnDestroy() {
        RacePropsTrigger.propsOutput -= PropsOutput;
        // After unsubscribing, this also clears the static event, which removes any other
        // subscribers.
        RacePropsTrigger.propsOutput = null;
        rb = null;
        main = null;
    }

    void Update() {
        // The field is static, so GetSkillPara returns whatever value the latest Update call
        // wrote.
        accelerator = CrossPlatformInputManager.GetAxisRaw("SpeedUp");
    }

    private void PropsOutput(RaceSpace.RaceProps type) {
        if (isPropsLock)
            return;
        switch (type.m_propsType) {
            case RaceSpace.RaceSkillsType.Fly:
                StartCoroutine(FlyDrive(type.m_duration, type.m_force));
                break;
            case RaceSpace.RaceSkillsType.Accelerator:
                StartCoroutine(SpeedUp(type.m_duration, type.m_force));
                break;
            case RaceSpace.RaceSkillsType.Rotating:
                StartCoroutine(AutoRotate(type.m_duration, type.m_force));
                break;
        }
    }

    private void PropsOutput(RaceSpace.RaceProps type, int id) {
        // The child named by the user id must carry a CarUserControl with that same UserId, or the
        // prop is ignored.
        Transform t = transform.Find(id.ToString());
        if (null == t)
            return;
        UnityStandardAssets.Vehicles.Car.CarUserControl player = t.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>();
        CarEffects ce = t.GetComponent<CarEffects>();
        if (null == player || player.UserId != id)
            return;
        if (isPropsLock)
            return;

        switch (type.m_propsType) {
            case RaceSpace.RaceSkillsType.Fly:
                // The two layers pass opposite flags to the jumping and nitrogen effects; nitrogen
                // is added only when CheckCarName returns false for the vehicle.
                if (t.gameObject.layer == LayerMask.NameToLayer("MyZenretec") && null != CarEffectController.instance) {
                    CarEffectController.instance.CreateVfxByPaths(CarBehaviour.jumping, true, player.gameObject.name, true, player.VehicleId);
                    if (!CarEffectController.instance.CheckCarName(player.VehicleId)) {
                        CarEffectController.instance.CreateVfxByPaths(CarBehaviour.nitrogen, false, player.gameObject.name, true, player.VehicleId);
                    }
                }
                if (t.gameObject.layer == LayerMask.NameToLayer("Zenretec") && null != CarEffectController.instance) {
                    CarEffectController.instance.CreateVfxByPaths(CarBehaviour.jumping, false, player.gameObject.name, true, player.VehicleId);
                    if (!CarEffectController.instance.CheckCarName(player.VehicleId)) {
                        CarEffectController.instance.CreateVfxByPaths(CarBehaviour.nitrogen, true, player.gameObject.name, true, player.VehicleId);
                    }
                }
                break;
            case RaceSpace.RaceSkillsType.Wheel_effects:
                ce.canPlayEffect = type.m_isTrigger;
                if (!type.m_isTrigger) {
                    // The second StopVFX argument is true only when the car's object name equals
                    // the current user's id.
                    if (player.gameObject.name == UserManager.current.ID.ToString())
                        CarEffectController.instance.StopVFX(CarBehaviour.wheel_friction, true, player.gameObject.name, player.VehicleId);
                    else
                        CarEffectController.instance.StopVFX(CarBehaviour.wheel_friction, false, player.gameObject.name, player.VehicleId);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns a boxed float for Accelerator, null for Wheel_effects and a boxed int 0 for any
    /// other type, so callers must check the runtime type before unboxing.
    /// </summary>
    public static object GetSkillPara(RaceSpace.RaceSkillsType skillType) {
        switch (skillType) {
            case RaceSpace.RaceSkillsType.Accelerator:
                return accelerator;
            case RaceSpace.RaceSkillsType.Wheel_effects:
                return null;

        }
        return 0;
    }

    /// <summary>
    /// Pushes the body on each physics step along up*3 + forward, normalized, which is about 72
    /// degrees above forward. Example: flyForce 100 gives about 94.9 up and 31.6 forward. Duration
    /// is measured in real time.
    /// </summary>
    public IEnumerator FlyDrive(float duration, float flyForce) {
        isPropsLock = true;
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        Debug.Log("fly");
        while (currentTime - startTime < duration) {
            //向上漂浮，并直线往前行进
            rb.AddForce((transform.up * 3 + transform.forward).normalized * flyForce);

            currentTime = Time.realtimeSinceStartup;
            yield return new WaitForFixedUpdate();
        }
        isPropsLock = false;
    }

    public IEnumerator AutoRotate(float duration, float autoRotateSpeed) {
        isPropsLock = true;
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        Debug.Log("autorotate");
        while (currentTime - startTime < duration) {
            // Turns by autoRotateSpeed times Time.deltaTime degrees around the local up axis on
            // each physics step until the real-time duration has passed.
            transform.Rotate(0, autoRotateSpeed * Time.deltaTime, 0, Space.Self);
            currentTime = Time.realtimeSinceStartup;
            yield return new WaitForFixedUpdate();
        }
        isPropsLock = false;
    }

    /// <summary>
    /// Same real-time loop as FlyDrive, but the force points straight along the car's forward axis.
    /// </summary>
    public IEnumerator SpeedUp(float duration, float speedUpForce) {
        isPropsLock = true;
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        Debug.Log("speedup");
        while (currentTime - startTime < duration) {
            rb.AddForce(transform.forward.normalized * speedUpForce);
            currentTime = Time.realtimeSinceStartup;
            yield return new WaitForFixedUpdate();
        }
        isPropsLock = false;
    }

}

/*
 * A trigger pad that restores health to the local player in capture-the-flag. When a collider on
 * the "MyZenretec" layer enters, the station is usable and the player's HP is below MaxHp, it
 * sends a CTFBlood network message carrying the game ID and bloodValue. It then hides the station
 * and its effect, and a coroutine makes it usable again after RECHAGETIME seconds.
 */
using UnityEngine;
using System.Collections;
using CTFGameSpace;
using FenreLin;
using UnityEngine.Events;

public class CTFBloodStation : MonoBehaviour
{
    const float RECHAGETIME = 30.0f;
    public static UnityAction<int, int> bloodOutput;

    public GameObject station;
    public GameObject stationBase;

    GameObject effect;

    void Start()
    {
        LoadEffect();
    }

    void LoadEffect()
    {
        if (stationBase != null && EffectManager.main != null)
        {
            // Spawns the effect at the base's origin so SetStationState can toggle it together
            // with the station.
            effect = EffectManager.main.CreateEffect(effectPath, stationBase.transform, Vector3.zero);
        }
    }

    void OnDestroy()
    {
        bloodOutput = null;
        station = stationBase = effect = null;
    }

    bool canUse = true;
    public float bloodValue = 0.5f;

    string effectPath = "Effect/Effect/Others/CTF_Battery_Now_Effect";

    void OnTriggerEnter(Collider other)
    {
        if (canUse)
        {
            WDebug.Log("enter CTFBloodStation: " + other.transform.name);
            if ((other.gameObject.layer == LayerMask.NameToLayer("MyZenretec")))
            {
                CTFPlayerBehaviour playerBehaviour = other.gameObject.GetComponent<CTFPlayerBehaviour>();
                if (playerBehaviour != null && playerBehaviour.MyHp < playerBehaviour.MaxHp)
                {
                    CTFBlood _blood = new CTFBlood(CTFGameManager.GameID, bloodValue);
                    SocketManager.Instance.SendNetworkMessage(_blood);
                    SetStationState(false);
                    // Stopping first ensures only one countdown runs at a time.
                    StopCoroutine("RechargeTimeCounter");
                    StartCoroutine("RechargeTimeCounter");
                }
            }
        }
    }

    void SetStationState(bool state)
    {
        if (station != null)
        {
            station.SetActive(state);
        }
        if (effect != null)
        {
            effect.SetActive(state);
        }
        canUse = state;
    }

    /// <summary>
    /// Measures with Time.realtimeSinceStartup, checked once per frame, so the 30 seconds pass
    /// regardless of Time.timeScale.
    /// </summary>
    IEnumerator RechargeTimeCounter()
    {
        float startTime = Time.realtimeSinceStartup;
        float nowTime = Time.realtimeSinceStartup;

        while (nowTime - startTime < RECHAGETIME)
        {
            yield return new WaitForEndOfFrame();

            nowTime = Time.realtimeSinceStartup;
        }
        SetStationState(true);
    }
}

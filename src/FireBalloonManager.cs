/*
 * Keeps one FireBalloon per integer id under a static instance set in Awake, and on startup copies
 * balloon timing and speed values from a fetched config onto FireBalloon's static fields.
 * BalloonFlyIn takes a pooled model from MapCache, or loads a new one, then initialises it,
 * registers it and fades it in. DestroyFireBalloon drops the id at once and returns the model to
 * the same cache key after the fade-out.
 */
using UnityEngine;
using System.Collections.Generic;
public class FireBalloonManager : MonoBehaviour {

    public static FireBalloonManager main;
    /// <summary>
    /// An id stays here from fly-in until DestroyFireBalloon is called, not until its fade-out
    /// finishes.
    /// </summary>
    public Dictionary<int, FireBalloon> fireBalloons = new Dictionary<int, FireBalloon>();

    void Awake()
    {
        main = this;

        // The reply arrives through a callback; if it does not parse, the FireBalloon statics keep
        // the values they already had.
        PhpManager.main.GetBalloonConfig((string txt) =>
        {
            ZenretecBalloon.BalloonConfig config = Json.DeserializeJson<ZenretecBalloon.BalloonConfig>(txt, false, false);
            if (config != null)
            {
                FireBalloon.BERTH_TIME = config.berthTime;
                FireBalloon.PREHEAT_TIME = config.preheatTime;
                FireBalloon.RISE_TIME = config.maxRiseTime;

                FireBalloon.SPEED_MOVE = config.moveSpeed;
                FireBalloon.SPEED_PREHEAT = config.preheatSpeed;
                FireBalloon.SPEED_RISE = config.riseSpeed;
            }
        });
   }

    void OnDestroy()
    {
        if (fireBalloons != null)
        {
            fireBalloons.Clear();
        }
    }

    //飞艇从固定点位生成，然后飞到station站点
    public void BalloonFlyIn(int id,Vector3 startPos,Vector3 endPos,float runTime)
    {
        // A repeated id is ignored, so the existing balloon keeps its current route.
        if (fireBalloons.ContainsKey(id))
        {
            return;
        }
        // Cached models were deactivated by DestroyFireBalloon, which is why a reused one must be
        // reactivated.
        GameObject model = MapCache.GetCacheGameobject("FireBalloon");
        if (model == null)
        {
            model = Instantiate(ResourceManager.Load<GameObject>("Models/Others/FireBalloon", false));
        }
        else
        {
            model.SetActive(true);
        }

        model.transform.parent = this.transform;
        FireBalloon fireBalloon = model.GetComponent<FireBalloon>();
        fireBalloon.Init(id, startPos, endPos, runTime);
        fireBalloons.Add(id,fireBalloon);
        ModelFade.FadeIn(model);
        fireBalloon.SetShader("Mobile/Diffuse");
    }

    public void DestroyFireBalloon(int id)
    {
        if (!fireBalloons.ContainsKey(id))
        {
            return;
        }
        ModelFade.FadeOut(fireBalloons[id].gameObject, (GameObject model) =>
        {
            model.SetActive(false);
            MapCache.AddCacheGameobject("FireBalloon", model);
        });
        // Removal happens before the fade callback, so GetBalloon returns null during fade-out and
        // the same id can fly in again with another model.
        fireBalloons.Remove(id);
    }

    public Transform GetBalloon(int id)
    {
        FireBalloon fireBalloon = null;
        if (fireBalloons.TryGetValue(id, out fireBalloon))
            return fireBalloon.transform;
        return null;
    }
}

// Stands in for the iTween plug-in: the scale tween that ParabolaMove2 runs, as a component that
// moves its object's local scale to the target, linearly over the time, frame by frame.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    /// <summary>Scales the object to the scale over time seconds; a new tween replaces one running.</summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = scale;
        tween.time = time;
        tween.elapsed = 0f;
        if (time <= 0f)
        {
            target.transform.localScale = scale;
            Destroy(tween);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}

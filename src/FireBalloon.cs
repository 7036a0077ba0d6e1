using UnityEngine;

/// <summary>
/// A fire balloon (Models/Others/FireBalloon): it flies from where it starts to its station in the
/// time it is given. The timings and speeds of all balloons come from the web API's config.
/// </summary>
public class FireBalloon : MonoBehaviour
{
    public static float BERTH_TIME = 10f;
    public static float PREHEAT_TIME = 3f;
    public static float RISE_TIME = 10f;
    public static float SPEED_MOVE = 5f;
    public static float SPEED_PREHEAT = 1f;
    public static float SPEED_RISE = 2f;

    public int id;
    private Vector3 startPos;
    private Vector3 endPos;
    private float runTime;
    private float time;

    public void Init(int id, Vector3 startPos, Vector3 endPos, float runTime)
    {
        this.id = id;
        this.startPos = startPos;
        this.endPos = endPos;
        this.runTime = runTime;
        time = 0f;
        transform.position = startPos;
    }

    void Update()
    {
        time += Time.deltaTime;
        transform.position = runTime <= 0f ? endPos : Vector3.Lerp(startPos, endPos, Mathf.Clamp01(time / runTime));
    }

    /// <summary>Puts the shader of that name on the balloon's materials.</summary>
    public void SetShader(string shaderName)
    {
        Shader shader = Shader.Find(shaderName);
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            foreach (Material material in renderer.materials)
            {
                material.shader = shader;
            }
        }
    }
}

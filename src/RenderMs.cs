using System.Diagnostics;
using UnityEngine;

/// <summary>
/// On the main camera: the milliseconds the last frame took to render.
/// </summary>
public class RenderMs : MonoBehaviour
{
    public float ms;
    private readonly Stopwatch watch = new Stopwatch();

    void OnPreRender()
    {
        watch.Reset();
        watch.Start();
    }

    void OnPostRender()
    {
        watch.Stop();
        ms = (float)watch.Elapsed.TotalMilliseconds;
    }
}

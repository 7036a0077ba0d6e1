using System.Collections.Generic;

/// <summary>
/// Download speed: bytes are added as they arrive, and each sampling turns them into a speed in
/// KB per ms, averaged over the last samples.
/// </summary>
public class NetWorkSpeedDetail
{
    private const int maxSamples = 10;
    private readonly Queue<float> samples = new Queue<float>();
    private long bytes;

    public float avgSpeed { get; private set; }

    public void Add(long size)
    {
        bytes += size;
    }

    /// <summary>interval: the seconds since the last sampling.</summary>
    public void Sampling(float interval)
    {
        if (interval <= 0)
        {
            return;
        }
        samples.Enqueue(bytes / 1024f / (interval * 1000f));
        bytes = 0;
        if (samples.Count > maxSamples)
        {
            samples.Dequeue();
        }
        float sum = 0;
        foreach (float s in samples)
        {
            sum += s;
        }
        avgSpeed = sum / samples.Count;
    }

    public void Clear()
    {
        samples.Clear();
        bytes = 0;
        avgSpeed = 0;
    }
}

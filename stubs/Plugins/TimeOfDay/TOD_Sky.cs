// Stands in for the Time of Day sky asset (TOD_Sky): the cycle's date and hour that TOD_Time sets
// and reads, day and night from the hour, and a sky colour sampled from the hour. Nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class TOD_CycleParameters
{
    public DateTime DateTime = new DateTime(2000, 1, 1, 12, 0, 0);

    /// <summary>The hour of the day, 0 to 24, with its fraction; setting it keeps the date.</summary>
    public double Hour
    {
        get { return DateTime.TimeOfDay.TotalHours; }
        set { DateTime = DateTime.Date.AddHours(Math.Max(0.0, Math.Min(value, 23.99999))); }
    }
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();

    /// <summary>Day from 6:00 to 18:00.</summary>
    public bool IsDay
    {
        get { return Cycle.Hour >= 6.0 && Cycle.Hour < 18.0; }
    }

    public bool IsNight
    {
        get { return !IsDay; }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>Dark blue at midnight to light blue at noon.</summary>
    public Color SampleSkyColor()
    {
        float noon = 1f - (float)Math.Abs(Cycle.Hour - 12.0) / 12f;
        return new Color(0.05f + 0.5f * noon, 0.07f + 0.68f * noon, 0.15f + 0.85f * noon, 1f);
    }
}

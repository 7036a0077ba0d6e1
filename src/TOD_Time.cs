/*
 * Drives the hour of the TOD_Sky component on the same object, either pinned to a fixed hour or
 * advanced from real elapsed time. Awake seeds the sky's date from TimeTool.ServerDateTime, sets
 * the static main reference and starts pinned at hour 15. Otherwise each Update, at most once per
 * updateInterval seconds, advances the date through GetZenretecTime and dispatches GET_SKY_TIME
 * with the new hour.
 */
using System;
using UnityEngine;

public class TOD_Time : MonoBehaviour
{
	public float DayLengthInMinutes = 10f;

	public float LateAtNight_DayLengthInMinutes = 0.1f;

	private TOD_Sky sky;

	public bool isStatic;

	public float staticHour;

	public float updateInterval = 50f / 1000f;

	private float lastUpdateTime;

	public static TOD_Time main;

	public string currentZenretecTime;

	private void Awake()
	{
		this.sky = base.GetComponent<TOD_Sky>();
		this.sky.Cycle.DateTime = TimeTool.ServerDateTime;
		main = this;
		this.SetStaticTime(15f);
	}

	private void OnDestroy()
	{
		this.sky = null;
		main = null;
	}

	private void Update()
	{
		if (this.isStatic)
		{
			if (this.sky.Cycle.Hour != (double)this.staticHour)
			{
				this.sky.Cycle.Hour = (double)this.staticHour;
				EventDispatcher.Instance.DispatchEvent(CommonEventType.GET_SKY_TIME, this.sky.Cycle.Hour);
			}
		}
		else if (Time.realtimeSinceStartup - this.lastUpdateTime >= this.updateInterval)
		{
			// The first tick only records lastUpdateTime, because there is no earlier timestamp to
			// measure from.
			if (this.lastUpdateTime != 0f)
			{
				DateTime zenretecTime = this.GetZenretecTime(Time.realtimeSinceStartup - this.lastUpdateTime, this.sky.Cycle.DateTime);
				this.sky.Cycle.DateTime = zenretecTime;
				this.currentZenretecTime = zenretecTime.ToString();
				EventDispatcher.Instance.DispatchEvent(CommonEventType.GET_SKY_TIME, this.sky.Cycle.Hour);
			}
			this.lastUpdateTime = Time.realtimeSinceStartup;
		}
	}

	public void SetStaticTime(float time)
	{
		// Passing -1 unpins the hour and resumes the clock; any other value pins it.
		if (time != -1f)
		{
			this.isStatic = true;
			this.staticHour = time;
		}
		else
		{
			this.isStatic = false;
		}
	}

	public void SetDayLengthInMinutes(float value)
	{
		this.DayLengthInMinutes = Mathf.Clamp(value, 0f, 2.1474836E+09f);
	}

	private DateTime GetZenretecTime(double passTime, DateTime defaultTime)
	{
		try
		{
			// Rate is game seconds per real second: with a 10-minute day, 1440/10 = 144, so 0.05
			// real seconds adds 7.2 game seconds; from 20:00 to before 6:00 the night length
			// applies, and 0.1 gives 14400.
			double rate = 1440f / this.DayLengthInMinutes;
			bool isNight = false;
			if ((defaultTime.Hour >= 0 && defaultTime.Hour < 6) || (defaultTime.Hour <= 24 && defaultTime.Hour >= 20))
			{
				isNight = true;
				rate = 1440f / this.LateAtNight_DayLengthInMinutes;
			}
			double timestamp = TimeTool.DateTimeToUnixTimestamp(defaultTime) + passTime * rate;
			DateTime dateTime = TimeTool.UnixTimeStampToDateTime(timestamp);
			if (dateTime.IsDaylightSavingTime())
			{
				timestamp -= 60.0 * 60.0;
				dateTime = TimeTool.UnixTimeStampToDateTime(timestamp);
			}
			// Only the time of day changes; the date stays that of defaultTime.
			dateTime = new DateTime(defaultTime.Year, defaultTime.Month, defaultTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
			// A night step that wraps past midnight beyond 6 is clamped, e.g. 23:59 jumping to
			// 7:30 becomes 6:00:00.
			if (isNight && dateTime.Hour < defaultTime.Hour && dateTime.Hour > 6)
			{
				dateTime = new DateTime(defaultTime.Year, defaultTime.Month, defaultTime.Day, 6, 0, 0);
			}
			return dateTime;
		}
		catch
		{
			// On any failure the sky keeps its current time.
			return defaultTime;
		}
	}
}

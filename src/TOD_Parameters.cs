/*
 * Serializable parameter groups for a time-of-day system, each with a CheckRange method that pulls
 * its own fields back into valid ranges in place. The cycle group converts between a fractional
 * Hour plus Year, Month and Day and a UTC DateTime or its tick count. It calls CheckRange before
 * building the DateTime so the constructor always receives valid arguments.
 */
using UnityEngine;
using System;

[Serializable]
public class TOD_CycleParameters
{
    public DateTime DateTime
    {
        get
        {
            CheckRange();
            
            // Splits the fractional hour into whole parts, so Hour 6.5 gives 6 h, 0.5*60 = 30 min,
            // 0 s and 0 ms.
            float _floatHour = Hour;
            int _intHour = (int)_floatHour;

            float _floatMinute = (_floatHour - _intHour) * 60f;
            int _intMinute = (int)_floatMinute;

            float _floatSecond = (_floatMinute - _intMinute) * 60f;
            int _intSecond = (int)_floatSecond;

            float _floatMSecond = (_floatSecond - _intSecond) * 1000f;
            int _intMSecond = (int)_floatMSecond;

            return new DateTime(Year, Month, Day, _intHour, _intMinute, _intSecond, _intMSecond, DateTimeKind.Utc);
        }
        set
        {
            Year = value.Year;
            Month = value.Month;
            Day = value.Day;
            // Folds minutes and seconds back into one fractional hour without the sub-second part,
            // so 06:30:15 becomes 6 + 0.5 + 0.00417 = 6.50417.
            Hour = value.Hour + value.Minute / 60f + value.Second / 3600f;
        }
    }

    public long Ticks
    {
        get
        {
            return DateTime.Ticks;
        }
        set
        {
            // Routes through the DateTime setter, so the ticks are read as UTC and split into the
            // date fields and Hour.
            DateTime = new DateTime(value, DateTimeKind.Utc);
        }
    }


    public float Hour = 12;
    public int Day = 1;
    public int Month = 3;
    public int Year = 2000;


    public void CheckRange()
    {
        // Year and Month are clamped before Day because Day's upper bound depends on both; for
        // example, February 2000 allows 29 days.
        Year = Mathf.Clamp(Year, 1, 9999);
        Month = Mathf.Clamp(Month, 1, 12);
        Day = Mathf.Clamp(Day, 1, DateTime.DaysInMonth(Year, Month));
        // Repeat wraps instead of clamping, so 25.5 becomes 1.5 and -1 becomes 23.
        Hour = Mathf.Repeat(Hour, 24);
    }
}

[Serializable]
public class TOD_WorldParameters
{
    public float ZeroLevel;
    public float Latitude;
    public float Longitude;
    public float UTC;
    public TOD_HorizonType Horizon;


    public void CheckRange()
    {
        // Only longitude and latitude are bounded here.
        Longitude = Mathf.Clamp(Longitude, -180, +180);
        Latitude = Mathf.Clamp(Latitude, -90, +90);
    }
}

[Serializable]
public class TOD_StarParameters
{
    public float Tiling = 3f;
    public float Brightness = 3f;
    public TOD_StarsPositionType Position = TOD_StarsPositionType.Rotating;


    public void CheckRange()
    {
        // Negative values are raised to zero, with no upper bound.
        Tiling = Mathf.Max(0, Tiling);
        Brightness = Mathf.Max(0, Brightness);
    }
}

[Serializable]
public class TOD_FogParameters
{
    public bool Directional;
    public TOD_FogType Mode = TOD_FogType.Color;
    public float HeightBias = 0.1f;
    public float UpdateInterval;


    public void CheckRange()
    {
        UpdateInterval = Mathf.Max(0, UpdateInterval);
        HeightBias = Mathf.Clamp01(HeightBias);
    }
}

[Serializable]
public class TOD_AmbientParameters
{
    public bool Directional;
    public TOD_AmbientType Mode = TOD_AmbientType.Color;
    public float UpdateInterval = 1f;
    public int Resolution = 8;


    public void CheckRange()
    {
        UpdateInterval = Mathf.Max(0, UpdateInterval);
        // Snaps to a power of two before clamping, so 5 becomes 4 and 100 rounds to 128 and is
        // then clamped to 16.
        Resolution = Mathf.Clamp(Mathf.ClosestPowerOfTwo(Resolution), 2, 16);
    }
}

[Serializable]
public class TOD_ReflectionParameters
{
    public TOD_ReflectionType Mode;
    public bool Directional;
    public float UpdateInterval = 1f;
    public int Resolution = 8;


    public void CheckRange()
    {
        UpdateInterval = Mathf.Max(0, UpdateInterval);
        Resolution = Mathf.Clamp(Mathf.ClosestPowerOfTwo(Resolution), 2, 16);
    }
}

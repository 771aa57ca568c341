/*
 * Checks the sky parameter classes. The cycle converts a fractional Hour into a DateTime and Ticks
 * and back again. CheckRange wraps or clamps each field into its allowed range.
 */
using System;
using Xunit;

public class SkyParametersTests
{
    [Fact]
    public void CycleTurnsTheHourIntoATimeAndBack()
    {
        // 6.25 hours is 6:15. With only Hour set, the default year, month and day are used.
        var cycle = new TOD_CycleParameters { Hour = 6.25f };
        Assert.Equal(new DateTime(2000, 3, 1, 6, 15, 0, DateTimeKind.Utc), cycle.DateTime);
        cycle.DateTime = new DateTime(2010, 5, 4, 13, 30, 45, 500);
        // 13 h 30 min 45 s gives 13 + 0.5 + 0.0125 = 13.5125.
        Assert.Equal(13.5125f, cycle.Hour, 0.0001f);
        Assert.Equal((2010, 5, 4), (cycle.Year, cycle.Month, cycle.Day));
        cycle.Ticks = new DateTime(2001, 2, 3, 4, 0, 0).Ticks;
        Assert.Equal(4f, cycle.Hour);
        Assert.Equal(new DateTime(2001, 2, 3, 4, 0, 0).Ticks, cycle.Ticks);
    }

    [Fact]
    public void CheckRangeKeepsEachParameterInRange()
    {
        var cycle = new TOD_CycleParameters { Hour = 25, Day = 31, Month = 2, Year = 2001 };
        cycle.CheckRange();
        // Hour 25 wraps around to 1. Day 31 is cut to 28 because February 2001 is not a leap year.
        Assert.Equal((1f, 28), (cycle.Hour, cycle.Day));
        cycle = new TOD_CycleParameters { Hour = -1, Day = 0, Month = 13, Year = 0 };
        cycle.CheckRange();
        // -1 wraps around to 23, while day, month and year are clamped to their lowest or highest
        // values.
        Assert.Equal((23f, 1, 12, 1), (cycle.Hour, cycle.Day, cycle.Month, cycle.Year));

        var world = new TOD_WorldParameters { Longitude = 200, Latitude = -100 };
        world.CheckRange();
        Assert.Equal((180f, -90f), (world.Longitude, world.Latitude));
        var stars = new TOD_StarParameters { Tiling = -1, Brightness = -2 };
        stars.CheckRange();
        // Negative tiling and brightness are raised to 0.
        Assert.Equal((0f, 0f), (stars.Tiling, stars.Brightness));
        var fog = new TOD_FogParameters { HeightBias = 2, UpdateInterval = -1 };
        fog.CheckRange();
        Assert.Equal((1f, 0f), (fog.HeightBias, fog.UpdateInterval));
        var ambient = new TOD_AmbientParameters { Resolution = 5, UpdateInterval = -1 };
        ambient.CheckRange();
        Assert.Equal((4, 0f), (ambient.Resolution, ambient.UpdateInterval));
        var reflection = new TOD_ReflectionParameters { Resolution = 40 };
        reflection.CheckRange();
        // The reflection resolution is clamped, so 40 falls to 16 and 1 rises to 2.
        Assert.Equal(16, reflection.Resolution);
        reflection.Resolution = 1;
        reflection.CheckRange();
        Assert.Equal(2, reflection.Resolution);
    }
}

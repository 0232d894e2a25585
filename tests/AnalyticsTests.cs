/*
 * Checks with xUnit how the AnalyticsPack event classes turn their parameters into strings for
 * GetAllParams. Before SetAllParams they show a placeholder ("-1", "-1.00" or "-"). Afterwards,
 * integers read plain and strings read as passed, while floats read with two decimals or in
 * shortest form, depending on the class.
 */
using System.Collections.Generic;
using System.Globalization;
using AnalyticsPack;
using Xunit;

public class AnalyticsTests
{
    public AnalyticsTests()
    {
        // xUnit builds a new instance for each test, so every test runs with invariant culture.
        // The expected strings use decimal dots, which a comma-decimal culture could turn into
        // commas.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    [Fact]
    public void HelloReportsPlainIntegers()
    {
        var e = new EventsHello();
        Assert.Equal("-1", e.GetAllParams()["money"]);
        e.SetAllParams(100, 1, 0, 2, 3);
        Assert.Equal(new Dictionary<string, string>
        {
            { "money", "100" }, { "double_speed", "1" }, { "invisibility", "0" }, { "silent_steps", "2" }, { "ignore_neighbor", "3" },
        }, e.GetAllParams());
    }

    [Fact]
    public void SurvivalReportsFloatsWithTwoDecimals()
    {
        var e = new EventsSurvival();
        Assert.Equal("-1.00", e.GetAllParams()["energy"]);
        // hungry gets 1.254f and is expected as "1.25", energy gets 0.5f as "0.50", and level, an
        // int, stays "3".
        e.SetAllParams(5, 0.5f, 1.254f, 3, 7f, 0f);
        var p = e.GetAllParams();
        Assert.Equal(new[] { "5", "0.50", "1.25", "3", "7.00", "0.00" },
            new[] { p["money"], p["energy"], p["hungry"], p["level"], p["oxygen"], p["armor"] });
    }

    [Fact]
    public void NightsReportsStringsAsGiven()
    {
        var e = new EventsNights();
        // A string parameter's placeholder is "-", not -1.
        Assert.Equal("-", e.GetAllParams()["total_avaliable_cameras"]);
        e.SetAllParams("1,2,3", 3, 2, "4", 0.25f, 1, 2, 0);
        var p = e.GetAllParams();
        Assert.Equal(new[] { "1,2,3", "3", "2", "4", "0.25", "1", "2", "0" },
            new[] { p["total_avaliable_cameras"], p["total_avaliable_cameras_count"], p["level"], p["list_do_not_work_cameras"],
                p["energy"], p["enable_lamp"], p["current_camera"], p["close_door_list"] });
    }

    [Fact]
    public void OffroadReportsTuningWithTwoDecimals()
    {
        var e = new EventsOffroad();
        Assert.Equal("-1.00", e.GetAllParams()["mobility"]);
        e.SetAllParams(1, 2, 0.75f, 1f, 2.5f, 3f, 4, 5, 600, 1);
        var p = e.GetAllParams();
        Assert.Equal(new[] { "1", "2", "0.75", "1.00", "2.50", "3.00", "4", "5", "600", "1" },
            new[] { p["selected_track"], p["selected_auto"], p["speed"], p["brake"], p["acceleration"], p["mobility"],
                p["selected_car_color"], p["selected_car_type"], p["money"], p["camera_position"] });
    }

    [Fact]
    public void RacingReportsPlainFloats()
    {
        var e = new EventsRacing();
        Assert.Equal("-1", e.GetAllParams()["top_speed"]);
        // This class uses the shortest float form: 2f is expected as "2" and 0.125f as "0.125",
        // not rounded to two decimals.
        e.SetAllParams(1.5f, 2f, 0.125f, 3f, 4f, 5f, 6f, 7, 8, 9, 10, 11, 12, 13, 14, 0.5f, 99.75f);
        var p = e.GetAllParams();
        // Seventeen arguments give seventeen entries, one key each, though only seven values are
        // compared.
        Assert.Equal(17, p.Count);
        Assert.Equal(new[] { "1.5", "2", "0.125", "7", "14", "0.5", "99.75" },
            new[] { p["top_speed"], p["acceleration"], p["handing"], p["auto_name"], p["current_position"], p["pass_part_of_track"], p["damage"] });
    }

    [Fact]
    public void FightingsReportsUnderShortKeys()
    {
        var e = new EventsFightings();
        Assert.Equal("-1.00", e.GetAllParams()["regen"]);
        // regen, the fifth argument (4f), expects "4.00", and dif_of_game, the tenth (0.5f),
        // expects "0.50". money, the sixth, stays "500".
        e.SetAllParams(1, 1.5f, 2f, 3f, 4f, 500, 6, 7, 8, 0.5f, 10, 11, 12, 13f, 14f, 15, 16f, 17, 18, 19, 20, 21, 22);
        var p = e.GetAllParams();
        Assert.Equal(23, p.Count);
        Assert.Equal(new[] { "1", "1.50", "4.00", "500", "6", "0.50", "12", "13.00", "15", "16.00", "22" },
            new[] { p["character"], p["strenght_skill"], p["regen"], p["money"], p["loc_curr"], p["dif_of_game"], p["time_to_end"],
                p["char_health_curr"], p["shooting_gallery"], p["power"], p["super_hit_count"] });
    }

    [Fact]
    public void TrainNumbersCarriagesFromOneAndKeepsTheList()
    {
        var e = new EventsTrain();
        Assert.Equal("-1", e.GetAllParams()["carriage_count"]);
        var carriages = new List<float> { 0.5f };
        e.SetAllParams(10, 20, 3, 1f, 2f, 0.25f, carriages, 0.75f, 40, 1);
        // The test expects this later item in the report, so carriage_count reads "2" and
        // carriage2 reads "1.25". The event must hold the caller's list, not a copy.
        carriages.Add(1.25f);
        var p = e.GetAllParams();
        Assert.Equal(new[] { "10", "20", "3", "1.00", "2.00", "0.25", "2", "0.50", "1.25", "0.75", "40", "1" },
            new[] { p["money"], p["experience"], p["train"], p["engine"], p["speed"], p["brakes"], p["carriage_count"], p["carriage1"],
                p["carriage2"], p["train_congestion"], p["current_speed"], p["current_view"] });
        // Carriage keys count from 1, so the first list item is carriage1.
        Assert.False(p.ContainsKey("carriage0"));
    }
}

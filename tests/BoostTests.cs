/// <summary>
/// Runs RMScript.Main through Host and checks the boost triggers recorded for the opposing AI,
/// player 2, comparing the effect texts in full, such as TriggerEffect_SetTechStatus(2, 53, 2). The
/// assertions depend on the trigger counters' values and on the order in which effects are added.
/// The cases cover a plain map, where only a fortress hitpoint boost goes out even with a second
/// opposing player; the legendary and elite flags with UpgradeTech and their timer schedules;
/// SetWallsAndTowersToAgeS replacing the age-4 trigger; and forced ages from below 1 up to 4.
/// </summary>
public class BoostTests
{
    private static List<string> Timers(RMScript map) =>
        map.Triggers.Where(trigger => trigger.Name.StartsWith("UtilsCH_UpgradeTech_")).SelectMany(trigger => trigger.Conditions).ToList();

    [Fact]
    public void PlainMapBoostsOnlyTheFortressOfTheOpposingAi()
    {
        RMScript map = Host.Run(Host.Map("Greek,1,human", "Babylonian,2,ai", "Norse,2,human"), "scenarioFile=s");

        List<string> boosts = map.Triggers.Where(trigger => !trigger.Name.StartsWith("UtilsWA_") && !trigger.Name.StartsWith("GT_"))
            .SelectMany(trigger => trigger.Effects).ToList();
        Assert.Equal(new[] { "TriggerEffect_ModifyProtoData(2, Ba_Bui_Fortress, Hitpoints, 15000, 0)" }, boosts);
    }

    [Fact]
    public void LegendaryAddsTowersDpsWallsAndTheFastTechSchedule()
    {
        RMScript map = Host.Run("scenarioFile=s", "IsLEGENDARY=true", "UpgradeTech=true");

        Assert.Equal(3, Host.Effects(map, "UtilsCT_ModifyUnitRangedDPS_1002").Count(effect => effect.EndsWith(", 0, 0.5)")));
        Assert.Contains("TriggerEffect_ModifyProtoData(2, Ba_Bui_GuardTower, Hitpoints, 5000, 0)", Host.Effects(map, "UtilsCT_ModifyUnitHealth_1003"));
        Assert.Contains("TriggerEffect_ModifyProtoData(2, Ba_Bui_GuardTower, RangedCrushDPS, 0, 0.5)", Host.Effects(map, "UtilsCT_ModifyUnitRangedDPS_1004"));
        Assert.Equal(new[] { 53, 56, 54, 57, 268, 58, 302, 59 }.Select(tech => "TriggerEffect_SetTechStatus(2, " + tech + ", 2)"),
            Host.Effects(map, "p2setWallsAndTowersToAge4"));
        Assert.Equal(new[] { "240", "450", "600", "900" }.Select(time => "TriggerCondition_Timer(" + time + ")"), Timers(map));
        Assert.Equal(new[] { "TriggerEffect_SetTechStatus(2, 1916, 2)", "TriggerEffect_SetTechStatus(2, 1917, 2)" },
            Host.Effects(map, "UtilsCH_UpgradeTech_1002"));
    }

    [Fact]
    public void EliteSetsWallsAndTheSlowTechScheduleWithoutDps()
    {
        RMScript map = Host.Run("scenarioFile=s", "bIsELITE=true", "UpgradeTech=true");

        Assert.Equal(8, Host.Effects(map, "p2setWallsAndTowersToAge4").Count);
        Assert.DoesNotContain(map.Triggers, trigger => trigger.Name.StartsWith("UtilsCT_ModifyUnitRangedDPS_"));
        Assert.Equal(new[] { "480", "900", "1200", "1800" }.Select(time => "TriggerCondition_Timer(" + time + ")"), Timers(map));
    }

    [Theory]
    [InlineData("Babylonian", "53 54 268 57 58 59 302")]
    [InlineData("EgyptianWithChariots", "53 54 268 1502 1503 1504 302")]
    public void SetWallsAndTowersToAgeSTakesPriority(string civ, string techs)
    {
        RMScript map = Host.Run(Host.Map("Greek,1,human", civ + ",2,ai"), "scenarioFile=s", "IsLEGENDARY=true", "SetWallsAndTowersToAgeS=true");

        Assert.Equal(techs.Split(' ').Select(tech => "TriggerEffect_SetTechStatus(2, " + tech + ", 2)"), Host.Effects(map, "p2setWallsAndTowersToAgeS"));
        Assert.DoesNotContain(map.Triggers, trigger => trigger.Name == "p2setWallsAndTowersToAge4");
    }

    [Theory]
    [InlineData("Babylonian", "3", "1917 1918")]
    [InlineData("Egyptian", "4", "")]
    [InlineData("EgyptianWithChariots", "2", "")]
    [InlineData("EgyptianWithChariots", "3", "0 1")]
    public void ForcedAgeGrantsAgeTechsButForTheEgyptianCases(string civ, string age, string techs)
    {
        RMScript map = Host.Run(Host.Map("Greek,1,human", civ + ",2,ai"), "scenarioFile=s", "ForcePlayerAgeUp2=" + age);

        Assert.Equal(techs.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(tech => "TriggerEffect_SetTechStatus(2, " + tech + ", 2)"),
            Host.Effects(map, "UtilsSelmevo_Force_Age_" + age + "_P2"));
        Assert.DoesNotContain(map.Triggers, trigger => trigger.Name.StartsWith("UtilsCH_UpgradeTech_"));
    }

    [Fact]
    public void ForcedAgeBelowOneRunsOnlyTheTechUpgrade()
    {
        RMScript map = Host.Run("scenarioFile=s", "UpgradeTech=true", "ForcePlayerAgeUp1=0");

        Assert.DoesNotContain(map.Triggers, trigger => trigger.Name.StartsWith("UtilsSelmevo_Force_Age_"));
        Assert.Equal(new[] { "TriggerCondition_Timer(0)" }, map.Triggers.Last().Conditions);
        Assert.Empty(map.Triggers.Last().Effects);
    }
}

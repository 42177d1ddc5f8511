/// <summary>
/// Checks what Main records for whole scenarios built by Host: the status text, terrain and
/// scenario, the MAP SETTINGS log line, sixteen timed waves from Player1's area to Player2's, the
/// nugget tier and the fortress boost. An empty scenarioFile must stop Main before any trigger or
/// terrain is set. Further cases check that a coop player is logged only when human, that
/// MainPlayerID defaults to 1 and decides which side's fortress is boosted, and that GT_PlayerLevel
/// picks the nugget hitpoints: level 5 gives 150, as the default does, 37 gives 450 and 99 gives
/// 700.
/// </summary>
public class MapSetupTests
{
    [Fact]
    public void MainBuildsTheMapAsTheHostStartsIt()
    {
        RMScript map = Host.Run("scenarioFile=legendary", "IsLEGENDARY=true");

        Assert.Equal("Done.", map.StatusText);
        Assert.Equal("Greek Inland", map.Terrain);
        Assert.Equal("legendary", map.Scenario);
        Assert.Contains("MAP SETTINGS: bIsREPEAT:[False], bIsELITE:[False], bIsLEGENDARY:[True], region:[], MainPlayerID:[1]", map.Log);
        Assert.Equal(16, map.Triggers.Count(trigger => trigger.Name.StartsWith("UtilsWA_SpawnWave_")));
        Assert.Contains("TriggerEffect_ModifyProtoData(0, Nugget, Hitpoints, 150, 0)", Host.Effects(map, "GT_PlayerTier_1001"));
        Assert.Contains("TriggerEffect_ModifyProtoData(2, Ba_Bui_Fortress, Hitpoints, 15000, 0)", Host.Effects(map, "UtilsCT_ModifyUnitHealth_1001"));
    }

    [Fact]
    public void WavesRunFromPlayer1sAreaToPlayer2s()
    {
        RMScript map = Host.Run("scenarioFile=legendary");
        List<Trigger> waves = map.Triggers.Where(trigger => trigger.Name.StartsWith("UtilsWA_SpawnWave_")).ToList();

        Assert.Equal(new[] { 80, 100, 130, 180, 210, 250, 300, 360, 400, 460, 500, 530, 560, 600, 720, 800 }
            .Select(time => "TriggerCondition_Timer(" + time + ")"), waves.SelectMany(wave => wave.Conditions));
        Assert.All(waves.SelectMany(wave => wave.Effects), effect =>
            Assert.Matches(@"^TriggerEffect_CreateUnitsAndSend\(2, Ba_\w+, \d+, 20\.00,30\.00, 180\.00,170\.00\)$", effect));
        int royalGuards = waves[6].Effects.Sum(effect => int.Parse(effect.Split(", ")[2]));
        Assert.Equal(13, royalGuards);
    }

    [Fact]
    public void MainStopsWithoutAScenarioFile()
    {
        RMScript map = Host.Run("scenarioFile=", "IsLEGENDARY=true");

        Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
        Assert.Empty(map.Triggers);
        Assert.Null(map.Terrain);
    }

    [Theory]
    [InlineData("human", "MainPlayerID:[1], CoopPlayerID:[3]")]
    [InlineData("ai", "MainPlayerID:[1]")]
    public void CoopPlayerIsLoggedOnlyWhenHuman(string coop, string settingsEnd)
    {
        RMScript map = Host.Run(Host.Map("Greek,1,human", "Babylonian,2,ai", "Norse,1," + coop), "scenarioFile=s", "CoopPlayerID=3");

        Assert.EndsWith(settingsEnd, map.Log.Single(line => line.StartsWith("MAP SETTINGS")));
    }

    [Fact]
    public void MainPlayerIdPicksTheOpposingTeam()
    {
        RMScript defaulted = Host.Run("scenarioFile=s");
        RMScript given = Host.Run(Host.Map("Greek,1,ai", "Babylonian,2,human"), "scenarioFile=s", "MainPlayerID=2");

        Assert.Contains("No MainPlayerID specified, defaulting to 1", defaulted.Log);
        Assert.DoesNotContain("No MainPlayerID specified, defaulting to 1", given.Log);
        Assert.Contains("TriggerEffect_ModifyProtoData(1, Gr_Bui_Fortress, Hitpoints, 15000, 0)", Host.Effects(given, "UtilsCT_ModifyUnitHealth_1001"));
    }

    [Theory]
    [InlineData("37", "450")]
    [InlineData("99", "700")]
    [InlineData("5", "150")]
    public void PlayerLevelSetsTheNuggetTier(string level, string hitpoints)
    {
        RMScript map = Host.Run("scenarioFile=s", "GT_PlayerLevel=" + level);

        Assert.Equal("TriggerEffect_ModifyProtoData(0, Nugget, Hitpoints, " + hitpoints + ", 0)", Host.Effects(map, "GT_PlayerTier_1001")[0]);
    }
}

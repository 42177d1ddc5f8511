/// <summary>
/// Calls the GetRandomUnit overloads 100 times per case on a one-player map and compares the set of
/// names drawn. The cases check that every stage draws only units carrying the player's civ prefix,
/// and that an age window with no unit falls back one age lower and then to all ages; Babylonian
/// CAV01 at age 4, for example, gives Cav_Lancer. Other cases check that advisors are never drawn,
/// that minAge picks add civ extras and siege, that an unknown civ reads index 0 while the stage
/// overload throws "Civ Not Supported", and that empty lists throw.
/// </summary>
public class RandomUnitTests
{
    private static HashSet<string> Picks(string civ, Func<RMScript, string> pick)
    {
        RMScript map = Host.Map(civ + ",1,ai");
        return Enumerable.Range(0, 100).Select(_ => pick(map)).ToHashSet();
    }

    [Theory]
    [InlineData("Greek", "Gr_")]
    [InlineData("Egyptian", "Eg_")]
    [InlineData("Celtic", "Ce_")]
    [InlineData("Persian", "Pe_")]
    [InlineData("Babylonian", "Ba_")]
    [InlineData("Norse", "No_")]
    public void EachStagePicksAUnitOfThePlayersCiv(string civ, string prefix)
    {
        foreach (EnumGameOfUnit stage in Enum.GetValues<EnumGameOfUnit>())
        {
            foreach (bool autoBuildings in new[] { false, true })
            {
                Assert.All(Picks(civ, map => map.GetRandomUnit(1, stage, autoBuildings)), unit => Assert.StartsWith(prefix, unit));
            }
        }
    }

    [Fact]
    public void AgeWindowFallsBackOneAgeLowerThenToAllAges()
    {
        Assert.Equal(new[] { "Ba_Inf_RoyalGuard" }, Picks("Babylonian", map => map.GetRandomUnit(1, 3, 3, new List<FactorySubType> { FactorySubType.INF01 })));
        Assert.Equal(new[] { "Ba_Cav_Lancer" }, Picks("Babylonian", map => map.GetRandomUnit(1, 4, 4, new List<FactorySubType> { FactorySubType.CAV01 })));
        Assert.Equal(new[] { "Ba_Sie_SiegeTower" }, Picks("Babylonian", map => map.GetRandomUnit(1, new List<RandomInfo>
        {
            new RandomInfo { MinAge = 1, MaxAge = 1, ThisFactory = FactorySubType.SIE01 }
        })));
    }

    [Fact]
    public void AdvisorsAreLeftOut()
    {
        Assert.Equal(new[] { "Eg_Spc_Priest" }, Picks("Egyptian", map => map.GetRandomUnit(1, 3, 3, new List<FactorySubType> { FactorySubType.SPC02 })));
        Assert.Equal(new[] { "Gr_Inf_Hypaspist" }, Picks("Greek", map => map.GetRandomUnit(1, 2, 2, new List<FactorySubType> { FactorySubType.INF01 })));
    }

    [Fact]
    public void MinAgeAddsCivExtrasAndSiege()
    {
        Assert.Equal(new HashSet<string> { "Eg_Arc_Archer", "Eg_Cav_Rider", "Eg_Inf_Axeman", "Eg_Cav_WarElephant", "Eg_Sie_Catapult" },
            Picks("Egyptian", map => map.GetRandomUnit(1, 4, 4, true)));
        Assert.Equal(new HashSet<string> { "Pe_Arc_HorseArcher", "Pe_Cav_Asabara", "Pe_Cav_Cataphract", "Pe_Inf_Takabara" },
            Picks("Persian", map => map.GetRandomUnit(1, 2, 4, true)));
    }

    [Fact]
    public void UnknownCivFallsBackToIndexZeroButNotByStage()
    {
        RMScript map = Host.Map("Atlantean,1,ai");

        Assert.Equal("Gr_Inf_Hoplite", map.GetRandomUnit(1, 1, 1, new List<FactorySubType> { FactorySubType.INF01 }));
        Assert.Equal("Civ Not Supported", Assert.Throws<Exception>(() => map.GetRandomUnit(1, EnumGameOfUnit.Early)).Message);
    }

    [Fact]
    public void EmptyListsThrow()
    {
        RMScript map = Host.Map("Greek,1,ai");

        Assert.Equal("Invalid randomList", Assert.Throws<Exception>(() => map.GetRandomUnit(1, new List<RandomInfo>())).Message);
        Assert.Equal("Invalid factorySubTypes", Assert.Throws<Exception>(() => map.GetRandomUnit(1, 1, 4, new List<FactorySubType>())).Message);
    }
}

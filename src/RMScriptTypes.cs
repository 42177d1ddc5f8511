/*
 * Plain data types shared by RMScript: enums for factory subtypes, game stages, misc tech kinds
 * and civ variants, and small holder classes whose constructors copy their arguments into fields
 * without any check.
 */
using System.Collections.Generic;

public enum FactorySubType
{
    ARC01,
    CAV01,
    CAV02,
    INF01,
    INF02,
    FORT,
    SIE01,
    PALI,
    SPC01,
    SPC02
}

public enum EnumGameOfUnit
{
    Early,
    Mid,
    Late
}

/// <summary>
/// The numeric value is the row index into m_TechData_Misc, so TechWAL reads row 0 and TechTOW row
/// 1, and the two orders must match.
/// </summary>
public enum MiscTechType
{
    TechWAL,
    TechTOW
}

/// <summary>
/// UtilsCH_IsCivMatching compares the member name with "TechCivilization_" plus the player's civ
/// text. A member therefore matches only the exact civ string after the underscore, such as
/// Egyptian or EgyptianWithChariots.
/// </summary>
public enum TechCivilization
{
    TechCivilization_Egyptian,
    TechCivilization_EgyptianWithChariots
}

public class RandomInfo
{
    public int MinAge;
    public int MaxAge;
    public FactorySubType ThisFactory;
}

public class UnitTechInfo
{
    public FactorySubType SubType;
    // Without the civ prefix
    public string UnitType;
    public int MinAge;
    public bool IsAdvisor;

    public UnitTechInfo(FactorySubType subType, string unitType, int minAge, bool isAdvisor = false)
    {
        SubType = subType;
        UnitType = unitType;
        MinAge = minAge;
        IsAdvisor = isAdvisor;
    }
}

public class FactoryTechInfo
{
    public FactorySubType UnitProductionType;

    public FactoryTechInfo(FactorySubType unitProductionType)
    {
        UnitProductionType = unitProductionType;
    }
}

public class TechLevelSet
{
    public int Level;

    public TechLevelSet(int level)
    {
        Level = level;
    }
}

public class UnitDataSet
{
    public string UnitType;
    public int Count;

    public UnitDataSet(string unitType, int count)
    {
        UnitType = unitType;
        Count = count;
    }
}

public class WaveDataSet
{
    public float StartAt;
    public int Player;
    public List<UnitDataSet> UnitData;
    public List<string> SpawnLocList;
    public List<string> TargetLocList;

    public WaveDataSet(float startAt, int player, List<UnitDataSet> unitData, int repeatCount, float repeatDelay, List<string> spawnLocList, List<string> targetLocList)
    {
        StartAt = startAt;
        Player = player;
        UnitData = unitData;
        SpawnLocList = spawnLocList;
        TargetLocList = targetLocList;
    }
}

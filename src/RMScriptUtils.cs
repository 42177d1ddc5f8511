/*
 * Helpers of RMScript that turn scenario variables and civ tables into engine triggers. Each
 * trigger helper first opens a trigger with CreateTrigger and then adds its timer and effects, so
 * those calls must stay together after their own CreateTrigger. Trigger names end in a counter
 * that is incremented on each call, which keeps the names distinct; the tests look them up as, for
 * example, UtilsCT_ModifyUnitHealth_1001. CommonMapSetup hands the difficulty boosts to one
 * opposing team and forces player ages, and the UtilsCH helpers map a player's civ to rows of the
 * civ and tech tables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public partial class RMScript
{
    // Rows are the misc tech types and columns the ages 1 to 4.
    private int[,] m_TechData_Misc = new int[2, 4]
    {
        {  53,  54, 268, 302 }, // TechWAL
        {  56,  57,  58,  59 }, // TechTOW
    };

    private void CommonMapSetup(bool bIsRepeat, bool bIsElite, bool bIsLegendary)
    {
        // An absent UpgradeTech variable counts as false; the same flag goes to the boosts and to
        // every forced age-up.
        bool upgradeTech = VariableGet("UpgradeTech", false);

        // The boosts go to the team of the first player who is not on the main player's team.
        int mainTeam = GetPlayerTeam(_mainPlayerId);
        // Player ids run from 1 to cNumberPlayers - 1. The loop breaks at the first player off the
        // main team, so only one team is boosted, and none is boosted when every player shares the
        // main team. With Greek player 1 on team 1 and Babylonian player 2 on team 2, team 2 is
        // boosted.
        for (int playerId = 1; playerId < cNumberPlayers; ++playerId)
        {
            if (GetPlayerTeam(playerId) != mainTeam)
            {
                AddSpecialEnemyBoosts(bIsElite, bIsLegendary, GetPlayerTeam(playerId), upgradeTech);
                break;
            }
        }

        // -1 leaves the player's age as the scenario has it; any other value, even below 1, goes in.
        for (int playerId = 1; playerId < cNumberPlayers; ++playerId)
        {
            // The variable name carries the player id, so ForcePlayerAgeUp2 sets player 2's age.
            int age = VariableGet("ForcePlayerAgeUp" + playerId, -1);
            if (age != -1)
            {
                ForcePlayerAgeUp(playerId, age, upgradeTech);
            }
        }
    }

    //-------------------------------------------------------------------------
    // UtilsGT: Gametype_Handler
    //-------------------------------------------------------------------------
    private void UtilsGT_PreInit()
    {
        // Clamped to the handler's range, so that the tier indexes the nugget arrays.
        _gtPlayerLevel = Math.Clamp(VariableGet("GT_PlayerLevel", _gtStartingPlayerLevel), _gtStartingPlayerLevel, _gtMaxPlayerLevel);
    }

    private void UtilsGT_Init()
    {
        // Integer division turns the level into a tier that indexes the _gtNugget arrays; because
        // PreInit clamped the level, the tier cannot go below 0. The tests expect level 5 and an
        // absent level to give the same 150 hitpoints, level 37 to give 450 and level 99 to give
        // 700.
        int tier = (_gtPlayerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier;
        Info("UtilsGT_Init: PlayerLevel[" + _gtPlayerLevel + "] " + _gtPlayerTier + "[" + tier + "]");

        // Nuggets belong to player 0.
        CreateTrigger(_gtPlayerTier + "_" + _gtCurrentTrackingIndex++, true, true);
        // Hitpoints takes the tier value as its added amount with a factor of 0, while the two DPS
        // fields take the tier value as their factor with nothing added.
        TriggerEffect_ModifyProtoData(0, "Nugget", "Hitpoints", _gtNuggetHp[tier], 0.0f);
        TriggerEffect_ModifyProtoData(0, "Nugget", "MeleeDPS", 0.0f, _gtNuggetMeleeDps[tier]);
        TriggerEffect_ModifyProtoData(0, "Nugget", "RangedDPS", 0.0f, _gtNuggetRangedDps[tier]);
    }

    //-------------------------------------------------------------------------
    // UtilsAH: Areas
    //-------------------------------------------------------------------------
    private string UtilsAH_ConvertAreaToTriggerString(string areaName)
    {
        // An unknown area is logged, and the text INVALID takes the place of the coordinates, so
        // the caller still gets a string.
        if (!TryGetAreaCenter(areaName, out float x, out float z))
        {
            Info("UtilsAH_ConvertAreaToTriggerString: Invalid area[" + areaName + "]");
            return "INVALID";
        }
        // Two decimals, invariant culture and a comma between x and z: area Player1 at (20, 30)
        // becomes 20.00,30.00, as the wave tests expect.
        return x.ToString("0.00", CultureInfo.InvariantCulture) + "," + z.ToString("0.00", CultureInfo.InvariantCulture);
    }

    //-------------------------------------------------------------------------
    // UtilsWA: Waves
    //-------------------------------------------------------------------------
    private void UtilsWA_SpawnWave(float startAt, int playerId, List<UnitDataSet> unitData, List<string> spawnLocs, List<string> targetLocs)
    {
        CreateTrigger("UtilsWA_SpawnWave_" + m_CurrentGroupIndex++, true, true);
        TriggerCondition_Timer(startAt);
        foreach (UnitDataSet unitDataSet in unitData)
        {
            // A spawn point and a target are drawn separately for each unit entry, so with several
            // locations, the groups of one wave may start in different places and head for
            // different places.
            TriggerEffect_CreateUnitsAndSend(playerId, unitDataSet.UnitType, unitDataSet.Count,
                spawnLocs[RandInt(0, spawnLocs.Count - 1)], targetLocs[RandInt(0, targetLocs.Count - 1)]);
        }
    }

    //-------------------------------------------------------------------------
    // UtilsCT: Unit tweaks, each a trigger of its own
    //-------------------------------------------------------------------------
    private void UtilsCT_ModifyUnitHealth(int playerId, string unitType, float hitpointsAdded, float hitpointsFactor)
    {
        CreateTrigger("UtilsCT_ModifyUnitHealth_" + m_CurrentCTTriggerIndex++, true, true);
        TriggerEffect_ModifyProtoData(playerId, unitType, "Hitpoints", hitpointsAdded, hitpointsFactor);
    }

    private void UtilsCT_ModifyUnitRangedDPS(int playerId, string unitType, float dpsAdded, float hackFactor, float pierceFactor, float crushFactor)
    {
        CreateTrigger("UtilsCT_ModifyUnitRangedDPS_" + m_CurrentCTTriggerIndex++, true, true);
        // One dpsAdded value is shared by the hack, pierce and crush fields, each with its own
        // factor; the legendary test expects all three effects of one such trigger to end in 0,
        // 0.5.
        TriggerEffect_ModifyProtoData(playerId, unitType, "RangedHackDPS", dpsAdded, hackFactor);
        TriggerEffect_ModifyProtoData(playerId, unitType, "RangedPierceDPS", dpsAdded, pierceFactor);
        TriggerEffect_ModifyProtoData(playerId, unitType, "RangedCrushDPS", dpsAdded, crushFactor);
    }

    //-------------------------------------------------------------------------
    // UtilsCH: CampHandler
    //-------------------------------------------------------------------------
    // A civ outside m_CivNameArray falls back to index 0, as in Core_GetCivUnitBySubTypeNoAdvisors.
    private int UtilsCH_GetCivIndex(int playerId)
    {
        // LastIndexOf gives -1 for a civ name not in the table (names compare exactly, case
        // included), and Math.Max lifts that to 0. An Atlantean player therefore reads the Greek
        // entries, as in Gr_Inf_Hoplite.
        return Math.Max(0, Array.LastIndexOf(m_CivNameArray, GetPlayerCiv(playerId)));
    }

    private string UtilsCH_GetFortress(int playerId)
    {
        return m_CivPrefixArray[UtilsCH_GetCivIndex(playerId)] + "Bui_Fortress";
    }

    private string UtilsCH_GetGuardtower(int playerId)
    {
        return m_CivPrefixArray[UtilsCH_GetCivIndex(playerId)] + "Bui_GuardTower";
    }

    private int UtilsCH_GetMiscTechByTypeAndAge(int playerId, MiscTechType miscTechType, int age)
    {
        // Age must be 1 to 4 to stay within the four columns. The playerId plays no part, so every
        // civ reads the same values; TechWAL at age 3, for example, gives 268.
        return m_TechData_Misc[(int)miscTechType, age - 1];
    }

    private bool UtilsCH_IsCivMatching(int playerId, TechCivilization techCivilization)
    {
        // The whole string is compared, so a player whose civ is EgyptianWithChariots matches
        // TechCivilization_EgyptianWithChariots but not TechCivilization_Egyptian.
        return techCivilization.ToString() == "TechCivilization_" + GetPlayerCiv(playerId);
    }

    // Age 1 is the starting age, so the tiers hold ages 2 to 4.
    private int UtilsCH_GetAgeTechID(int playerId, int age)
    {
        // Ages 2, 3 and 4 read columns 0, 1 and 2 of the civ's row.
        return m_TechData_Age[UtilsCH_GetCivIndex(playerId), age - 2];
    }

    // bAgeUp grants the set's age techs too; ForcePlayerAgeUp leaves it off, as its own trigger
    // grants them.
    private void UtilsCH_UpgradeTech(int playerId, TechLevelSet techLevelSet, float time, bool bAgeUp = false)
    {
        int civIndex = UtilsCH_GetCivIndex(playerId);
        CreateTrigger("UtilsCH_UpgradeTech_" + m_CurrentCHTriggerIndex++, true, true);
        TriggerCondition_Timer(time);

        // Level 1 or more first grants the civ's start tech. Level 0 or below adds no effect and
        // leaves a trigger with only its timer, which ForcedAgeBelowOneRunsOnlyTheTechUpgrade
        // expects.
        if (techLevelSet.Level >= 1)
        {
            TriggerEffect_SetTechStatus(playerId, m_TechData_Start[civIndex], m_TechStatusActive);
        }
        // For each age from 2 up to Level, in order, the age tech is added when bAgeUp is set, and
        // then the dummy age tech is added unless its entry is -1, which marks a civ with no dummy
        // for that age.
        for (int age = 2; age <= techLevelSet.Level; ++age)
        {
            if (bAgeUp)
            {
                TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, age), m_TechStatusActive);
            }
            if (m_TechData_DummyAge[civIndex, age - 2] != -1)
            {
                TriggerEffect_SetTechStatus(playerId, m_TechData_DummyAge[civIndex, age - 2], m_TechStatusActive);
            }
        }
    }
}

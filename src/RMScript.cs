/*
 * Builds a map from a scenario file and adds extra logic on top of it. Main reads the map flags
 * and the scenario file name from variables, loads the scenario, and places quest objects.
 * SetupWaves then schedules sixteen timed waves, and PostInitSetup logs the settings and passes
 * the three difficulty flags to CommonMapSetup. Helper methods strengthen AI players on a team and
 * force a player's age by turning on age techs. The GetRandomUnit overloads choose a unit type
 * string for a player's civ: each factory-subtype entry is turned into one candidate by
 * Core_GetCivUnitBySubTypeNoAdvisors, and one of those results is then picked at random.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    private void AddSpecialEnemyBoosts(bool bIsElite, bool bIsLegendary, int nTeam, bool upgradeTech)
    {
        // Player ids start at 1, so id 0 is never boosted. Only AI players whose team equals nTeam
        // get past the check below.
        for (int playerId = 1; playerId < cNumberPlayers; ++playerId)
        {
            if (GetPlayerTeam(playerId) != nTeam || IsPlayerHuman(playerId))
            {
                continue;
            }

            // Every matching AI player's fortress gets this health change at every difficulty. The
            // elite flag by itself adds nothing to fortresses or guard towers.
            UtilsCT_ModifyUnitHealth(playerId, UtilsCH_GetFortress(playerId), 15000.0f, 0.0f);

            if (bIsLegendary)
            {
                // Legendary also changes the fortress's ranged DPS. The guard tower below gets
                // both a health and a ranged DPS change, and only on legendary.
                UtilsCT_ModifyUnitRangedDPS(playerId, UtilsCH_GetFortress(playerId), 0.0f, 0.5f, 0.5f, 0.5f);
            }

            if (bIsLegendary)
            {
                UtilsCT_ModifyUnitHealth(playerId, UtilsCH_GetGuardtower(playerId), 5000.0f, 0.0f);
                UtilsCT_ModifyUnitRangedDPS(playerId, UtilsCH_GetGuardtower(playerId), 0.0f, 0.5f, 0.5f, 0.5f);
            }

            // The scenario variable wins: when it is set, the fixed tech list in
            // SetWallsAndTowersToAgeS is used and the elite/legendary branch is skipped even on
            // those difficulties. With neither the variable nor a difficulty flag, walls and
            // towers are left unchanged.
            if (VariableGet("SetWallsAndTowersToAgeS", false))
            {
                SetWallsAndTowersToAgeS(playerId);
            }
            else if (bIsElite || bIsLegendary)
            {
                // The trigger name includes the player id, so each boosted player gets a distinct
                // trigger. It is created before the tech-status effects that follow.
                CreateTrigger("p" + playerId + "setWallsAndTowersToAge4", true, true);
                // Ages 1 through 4 are each set active, so every wall and tower tier is
                // granted at once rather than progressively.
                for (int age = 1; age <= 4; ++age)
                {
                    TriggerEffect_SetTechStatus(playerId, UtilsCH_GetMiscTechByTypeAndAge(playerId, MiscTechType.TechWAL, age), m_TechStatusActive);
                    TriggerEffect_SetTechStatus(playerId, UtilsCH_GetMiscTechByTypeAndAge(playerId, MiscTechType.TechTOW, age), m_TechStatusActive);
                }
            }

            if (upgradeTech)
            {
                // Delays are written as minutes times 60. The normal values are 480, 900, 1200 and
                // 1800.
                float age2 = 8 * 60.0f;
                float age3 = 15 * 60.0f;
                float age4 = 20 * 60.0f;
                float age5 = 30 * 60.0f;

                if (bIsLegendary)
                {
                    // Legendary halves every delay: 4 × 60 = 240, 7.5 × 60 = 450, 600 and 900.
                    age2 = 4 * 60.0f;
                    age3 = 7.5f * 60.0f;
                    age4 = 10 * 60.0f;
                    age5 = 15 * 60.0f;
                }

                // Tech-level sets 1 through 4 are paired in order with age2 through age5. For
                // example, set 1 gets age2 and set 4 gets age5.
                UtilsCH_UpgradeTech(playerId, new TechLevelSet(1), age2, true);
                UtilsCH_UpgradeTech(playerId, new TechLevelSet(2), age3, true);
                UtilsCH_UpgradeTech(playerId, new TechLevelSet(3), age4, true);
                UtilsCH_UpgradeTech(playerId, new TechLevelSet(4), age5, true);
            }
        }
    }

    /// <summary>
    /// Turns on a fixed list of tech ids for one player under a trigger named for that player. The
    /// EgyptianWithChariots civ gets its own list and returns early, and every other civ gets the
    /// list after the branch. Tech 302 is turned on in both paths.
    /// </summary>
    private void SetWallsAndTowersToAgeS(int playerId)
    {
        CreateTrigger("p" + playerId + "setWallsAndTowersToAgeS", true, true);

        TriggerEffect_SetTechStatus(playerId, 53, m_TechStatusActive);
        TriggerEffect_SetTechStatus(playerId, 54, m_TechStatusActive);
        TriggerEffect_SetTechStatus(playerId, 268, m_TechStatusActive);

        // The civ check comes after the first three ids, so those three are turned on for every
        // civ.
        if (UtilsCH_IsCivMatching(playerId, TechCivilization.TechCivilization_EgyptianWithChariots))
        {
            TriggerEffect_SetTechStatus(playerId, 1502, m_TechStatusActive);
            TriggerEffect_SetTechStatus(playerId, 1503, m_TechStatusActive);
            TriggerEffect_SetTechStatus(playerId, 1504, m_TechStatusActive);
            TriggerEffect_SetTechStatus(playerId, 302, m_TechStatusActive);
            return;
        }

        TriggerEffect_SetTechStatus(playerId, 57, m_TechStatusActive);
        TriggerEffect_SetTechStatus(playerId, 58, m_TechStatusActive);
        TriggerEffect_SetTechStatus(playerId, 59, m_TechStatusActive);
        TriggerEffect_SetTechStatus(playerId, 302, m_TechStatusActive);
    }

    /// <summary>
    /// Optionally applies the tech-level upgrade for the target age at once (delay 0). It then
    /// turns on the age techs from age 2 up to the given age under a single trigger.
    /// </summary>
    private void ForcePlayerAgeUp(int playerId, int age, bool upgradeTech)
    {
        if (upgradeTech)
        {
            // The upgrade runs before the age < 1 check, so it still happens for ages that skip
            // the trigger and the age loop.
            UtilsCH_UpgradeTech(playerId, new TechLevelSet(age), 0.0f);
        }

        if (age < 1)
        {
            return;
        }

        // The trigger name contains both the age and the player id, so each age/player pair gets
        // its own name.
        CreateTrigger("UtilsSelmevo_Force_Age_" + age + "_P" + playerId, true, true, false, 4, false, false);
        // The loop starts at 2, so age 1 creates the trigger but turns on no age tech. For age 4,
        // the techs for ages 2, 3 and 4 are turned on, each looked up per player through
        // UtilsCH_GetAgeTechID.
        for (int ageIndex = 2; ageIndex <= age; ++ageIndex)
        {
            // For the Egyptian civ the loop exits on its first pass, so no age tech is turned on.
            // For EgyptianWithChariots this happens only when age is 2; for age 3 or 4 all of its
            // age techs from 2 up are turned on.
            if (UtilsCH_IsCivMatching(playerId, TechCivilization.TechCivilization_Egyptian) ||
                ((age == 2) && UtilsCH_IsCivMatching(playerId, TechCivilization.TechCivilization_EgyptianWithChariots)))
            {
                break;
            }

            TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, ageIndex), m_TechStatusActive);
        }
    }

    //-------------------------------------------------------------------------
    // PRIVATE: Core_GetCivUnitBySubTypeNoAdvisors
    //-------------------------------------------------------------------------
    private string Core_GetCivUnitBySubTypeNoAdvisors(int playerId, FactorySubType subType, int nMinAge, int nMaxAge)
    {
        // Ages are clamped in order. First a minimum below 1 becomes 1, then a minimum above the
        // maximum is lowered to the maximum, so (5, 3) becomes (3, 3).
        if (nMinAge < 1)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid nMinAge... Forcing to Value 1");
            nMinAge = 1;
        }
        if (nMinAge > nMaxAge)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid nMinAge... Forcing to Value nMaxAge");
            nMinAge = nMaxAge;
        }

        // Get Civilization
        string playerCiv = GetPlayerCiv(playerId);
        // LastIndexOf returns -1 for a civ name not found in m_CivNameArray. That case falls back
        // to index 0, so an unknown civ is served from the first row of the unit, factory and
        // prefix arrays. A name listed twice resolves to its last position.
        int civArrayIndex = Array.LastIndexOf(m_CivNameArray, playerCiv);
        if (civArrayIndex < 0)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid CivArrayIndex... Forcing to Value 0");
            civArrayIndex = 0;
        }

        // "INVALID" is returned when either table row for the civ is null, or when no candidate
        // turns up after all fallbacks.
        string outputUnitType = "INVALID";
        if (m_MILITARY_UNITS[civArrayIndex] == null)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: m_MILITARY_UNITS has no valid entry for CivArrayIndex[" + civArrayIndex + "]");
            return outputUnitType;
        }
        if (m_MILITARY_FACTORIES[civArrayIndex] == null)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: m_MILITARY_FACTORIES has no valid entry for CivArrayIndex[" + civArrayIndex + "]");
            return outputUnitType;
        }

        // Get List of possible results
        List<string> candidateUnitTypes = new List<string>();
        // subType is used as an index into the civ's factory row, and units are matched against
        // that factory's UnitProductionType, not against subType itself.
        FactorySubType factorySubType = m_MILITARY_FACTORIES[civArrayIndex][(int)subType].UnitProductionType;
        foreach (UnitTechInfo unitTechInfo in m_MILITARY_UNITS[civArrayIndex])
        {
            // A unit qualifies when it has that production subtype, is not an advisor, and its
            // MinAge lies inside [nMinAge, nMaxAge]. A request for (3, 3) therefore only yields
            // units whose MinAge is exactly 3. The civ's prefix is put in front of the stored unit
            // type.
            if ((unitTechInfo.SubType == factorySubType) && (!unitTechInfo.IsAdvisor) && (unitTechInfo.MinAge >= nMinAge) && (unitTechInfo.MinAge <= nMaxAge))
            {
                // Get Unit Type with Prefix
                candidateUnitTypes.Add(m_CivPrefixArray[civArrayIndex] + unitTechInfo.UnitType);
            }
        }

        // Return a Random Unit from the List
        if (candidateUnitTypes.Count > 0)
        {
            // Each candidate is equally likely; RandInt gets 0 and Count - 1 as its bounds.
            outputUnitType = candidateUnitTypes[RandInt(0, candidateUnitTypes.Count - 1)];
        }
        else if (nMinAge == nMaxAge && nMinAge > 1)
        {
            // Check One Age Lower
            outputUnitType = Core_GetCivUnitBySubTypeNoAdvisors(playerId, subType, (nMinAge - 1), (nMinAge - 1));
        }
        else if (nMinAge != 1 || nMaxAge != 4)
        {
            // Check All the Ages (if not already checked)
            outputUnitType = Core_GetCivUnitBySubTypeNoAdvisors(playerId, subType, 1, 4);
        }
        // An empty single-age request steps down one age at a time, and an empty range widens to
        // all ages. For example, an empty (3, 3) tries (2, 2), then (1, 1), then (1, 4), and (2,
        // 3) goes straight to (1, 4). (1, 4) has no further fallback. Each recursive call writes
        // its own log line before this one.
        Info("UtilsCH Core_GetCivUnitBySubType: CIV[" + playerCiv + "]SubType[" + factorySubType + "] UnitType[" + outputUnitType + "]");

        return outputUnitType;
    }

    /// <summary>
    /// Each entry is resolved on its own, with its own age range and its own random pick. One
    /// result is then picked evenly, so an entry listed twice is twice as likely to supply the
    /// unit. A result can be "INVALID" if that entry found nothing.
    /// </summary>
    public string GetRandomUnit(int playerId, List<RandomInfo> randomList)
    {
        // The final pick needs at least one entry, so an empty list throws.
        if (randomList.Count < 1) throw new Exception("Invalid randomList");

        List<string> units = new List<string>();
        foreach (RandomInfo randomInfo in randomList)
        {
            units.Add(Core_GetCivUnitBySubTypeNoAdvisors(playerId, randomInfo.ThisFactory, randomInfo.MinAge, randomInfo.MaxAge));
        }

        return units[RandInt(0, units.Count - 1)];
    }

    /// <summary>
    /// Like the RandomInfo overload, but every subtype shares one age range. Repeated subtypes
    /// weight the draw: INF01 listed twice in a four-entry list holds 2 of the 4 slots.
    /// </summary>
    public string GetRandomUnit(int playerId, int minAge, int maxAge, List<FactorySubType> factorySubTypes)
    {
        if (factorySubTypes.Count < 1) throw new Exception("Invalid factorySubTypes");

        List<string> units = new List<string>();
        foreach (FactorySubType factorySubType in factorySubTypes)
        {
            units.Add(Core_GetCivUnitBySubTypeNoAdvisors(playerId, factorySubType, minAge, maxAge));
        }

        return units[RandInt(0, units.Count - 1)];
    }

    /// <summary>
    /// Starts from ARC01, CAV01 and INF01, adds entries only under exact conditions, then hands off
    /// to the list overload with the same age range.
    /// </summary>
    public string GetRandomUnit(int playerId, int minAge, int maxAge, bool alsoSiege)
    {
        List<FactorySubType> factorySubTypes = new List<FactorySubType>
        {
            FactorySubType.ARC01,
            FactorySubType.CAV01,
            FactorySubType.INF01
        };

        // Egyptian adds FORT and Persian adds INF02, but only when minAge is 3 or more. Other civs
        // keep the three base entries.
        switch (GetPlayerCiv(playerId))
        {
            case "Egyptian":
                if (minAge >= 3)
                {
                    factorySubTypes.Add(FactorySubType.FORT);
                }
                break;
            case "Persian":
                if (minAge >= 3)
                {
                    factorySubTypes.Add(FactorySubType.INF02);
                }
                break;
        }

        if (alsoSiege)
        {
            // Siege depends on the exact minAge: 3 adds SIE01, 4 adds PALI, and any other value
            // adds nothing even with alsoSiege set.
            switch (minAge)
            {
                case 3:
                    factorySubTypes.Add(FactorySubType.SIE01);
                    break;
                case 4:
                    factorySubTypes.Add(FactorySubType.PALI);
                    break;
            }
        }

        return GetRandomUnit(playerId, minAge, maxAge, factorySubTypes);
    }

    /// <summary>
    /// Chooses the civ-specific picker by matching the exact civ name string. Any civ other than
    /// these six throws.
    /// </summary>
    public string GetRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (GetPlayerCiv(playerId))
        {
            case "Greek":
                return GreekRandomUnit(playerId, stage, autoBuildings);
            case "Egyptian":
                return EgyptianRandomUnit(playerId, stage, autoBuildings);
            case "Celtic":
                return CelticRandomUnit(playerId, stage, autoBuildings);
            case "Persian":
                return PersianRandomUnit(playerId, stage, autoBuildings);
            case "Babylonian":
                return BabylonianRandomUnit(playerId, stage, autoBuildings);
            case "Norse":
                return NorseRandomUnit(playerId, stage, autoBuildings);
        }

        throw new Exception("Civ Not Supported");
    }

    public string GetRandomUnit(int playerId, EnumGameOfUnit stage)
    {
        // With autoBuildings false, the late-stage branches that can return siege through
        // GetRandomSiege are never taken.
        return GetRandomUnit(playerId, stage, false);
    }

    private string GreekRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        // Early gives INF01 2 of 4 slots. Mid sets ages per entry, so INF01 is requested once at
        // age 2 and once at age 3, and CAV01 only at age 3.
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, new List<RandomInfo>()
                {
                    new RandomInfo() { MinAge = 2, MaxAge = 2, ThisFactory = FactorySubType.INF01},
                    new RandomInfo() { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.INF01},
                    new RandomInfo() { MinAge = 2, MaxAge = 3, ThisFactory = FactorySubType.ARC01},
                    new RandomInfo() { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.CAV01}
                });
            case EnumGameOfUnit.Late:
                if (autoBuildings)
                {
                    // With autoBuildings, half the draws (RandInt from 1 to 2 equal to 2) return a
                    // siege unit. The rest choose between CAV01 and ARC01 at age 4.
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }

                    return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                    {
                        FactorySubType.CAV01,
                        FactorySubType.ARC01
                    });
                }

                // Without autoBuildings, SIE01 is a third entry in the age-4 list, so siege has 1
                // of 3 slots.
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                {
                    FactorySubType.SIE01,
                    FactorySubType.CAV01,
                    FactorySubType.ARC01
                });
        }

        throw new Exception("No stage found");
    }

    private string EgyptianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Mid:
                // Mid gives CAV01 3 of 5 slots. FORT and SPC02 have one each, all at age 3.
                return GetRandomUnit(playerId, 3, 3, new List<FactorySubType>
                {
                    FactorySubType.CAV01,
                    FactorySubType.CAV01,
                    FactorySubType.CAV01,
                    FactorySubType.FORT,
                    FactorySubType.SPC02
                });
            case EnumGameOfUnit.Late:
                if (autoBuildings)
                {
                    // With autoBuildings, half the draws return siege. Otherwise FORT is picked at
                    // age 3 or age 4 with equal weight.
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }

                    return GetRandomUnit(playerId, new List<RandomInfo>
                    {
                        new RandomInfo { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.FORT },
                        new RandomInfo { MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.FORT }
                    });
                }

                // Without autoBuildings, SIE01 at age 4 joins the two FORT entries as a third
                // slot.
                return GetRandomUnit(playerId, new List<RandomInfo>
                {
                    new RandomInfo { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.FORT },
                    new RandomInfo { MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.FORT },
                    new RandomInfo { MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.SIE01 }
                });
        }

        throw new Exception("No Stage Found");
    }

    private string CelticRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.SPC01
                });
            case EnumGameOfUnit.Mid:
                // Mid weights across seven slots: INF01 3/7, ARC01 2/7, SPC01 1/7, CAV01 1/7, all
                // within ages 2 to 3.
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.ARC01,
                    FactorySubType.SPC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Late:
                // && skips RandInt when autoBuildings is false, so no number is drawn then. When
                // it is true, 1 draw in 3 returns siege.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }

                return GetRandomUnit(playerId, 3, 4, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.CAV01
                });
        }

        throw new Exception("No Stage Found");
    }

    private string PersianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Mid:
                // INF01 is requested only at age 1, while INF02 and ARC01 are fixed at age 3 and
                // CAV01 spans ages 2 to 3.
                return GetRandomUnit(playerId, new List<RandomInfo>
                {
                    new RandomInfo { MinAge = 1, MaxAge = 1, ThisFactory = FactorySubType.INF01 },
                    new RandomInfo { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.INF02 },
                    new RandomInfo { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.ARC01 },
                    new RandomInfo { MinAge = 2, MaxAge = 3, ThisFactory = FactorySubType.CAV01 }
                });
            case EnumGameOfUnit.Late:
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    // This siege branch uses SIE01 at age 3 or 4 directly instead of
                    // GetRandomSiege, so PALI is never chosen here.
                    return GetRandomUnit(playerId, new List<RandomInfo>
                    {
                        new RandomInfo { MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.SIE01 },
                        new RandomInfo { MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.SIE01 }
                    });
                }

                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                {
                    FactorySubType.CAV01,
                    FactorySubType.SIE01
                });
        }

        throw new Exception("No Stage Found");
    }

    private string BabylonianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Mid:
                // Mid offers no infantry, only ARC01 and CAV01 within ages 2 to 3.
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                {
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Late:
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }

                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.CAV01
                });
        }

        throw new Exception("No Stage Found");
    }

    private string NorseRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01,
                    FactorySubType.CAV02
                });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                {
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.INF01,
                    FactorySubType.ARC01,
                    FactorySubType.CAV01
                });
            case EnumGameOfUnit.Late:
                // With autoBuildings: 1/4 of draws return siege; of the other 3/4, a third return
                // the fixed string. Overall that is 1/4 siege, 1/4 fixed string and 1/2 age-4
                // INF01. Without autoBuildings the split is 1/3 and 2/3.
                if (autoBuildings && RandInt(1, 4) == 4)
                {
                    return GetRandomSiege(playerId);
                }

                if (RandInt(1, 3) == 3)
                {
                    // This fixed unit type string is returned as is, without going through the civ
                    // tables, the prefix or the advisor filter.
                    return "No_Inf_Berserker";
                }

                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                {
                    FactorySubType.INF01
                });
        }

        throw new Exception("No Stage Found");
    }

    private string GetRandomSiege(int playerId)
    {
        // Shared siege pick: SIE01 or PALI with equal weight, each resolved within ages 3 to 4 and
        // subject to the same fallbacks.
        return GetRandomUnit(playerId, 3, 4, new List<FactorySubType>
        {
            FactorySubType.SIE01,
            FactorySubType.PALI
        });
    }

    /// <summary>
    /// Steps run in a fixed order: pre-init, reading flags, terrain, scenario load, external object
    /// placement, then UtilsGT_Init before player ids are read and waves are set up. PostInitSetup
    /// runs last.
    /// </summary>
    public override void Main()
    {
        UtilsGT_PreInit();
        SetStatusText("", 0.01f);

        _bIsLegendary = VariableGet("IsLEGENDARY", false);
        _bIsRepeat = VariableGet("IsREPEAT", false);
        _bIsElite = VariableGet("bIsELITE", false);
        string scenarioFile = VariableGet("scenarioFile", "");
        // A missing or empty scenarioFile ends Main here with a failure status, before terrain,
        // the scenario, waves or CommonMapSetup.
        if (string.IsNullOrEmpty(scenarioFile))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }

        // Setup the terrain
        GetTerrain("Greek Inland");

        // Setup the scenario from the file
        InitializeFromScenario(scenarioFile);

        // Don't beautify the map
        SetSkipBeautify(true);

        // Externally place some quest things
        PlaceExternalObjects(new Class("questTargets"), 5.0f);

        UtilsGT_Init();
        // -1 means "not set" and falls back to player 1.
        _mainPlayerId = VariableGet("MainPlayerID", -1);
        if (_mainPlayerId == -1)
        {
            Info("No MainPlayerID specified, defaulting to 1");
            _mainPlayerId = 1;
        }

        _coopPlayerId = VariableGet("CoopPlayerID", -1);
        // Coop is on only when a CoopPlayerID was given and that player is human.
        _isMapCoop = _coopPlayerId != -1 && IsPlayerHuman(_coopPlayerId);

        // Custom Waves
        SetupWaves();

        // Common Final Map steps
        PostInitSetup();

        SetStatusText("Done.", 1.0f);
    }


    /// <summary>
    /// Schedules sixteen fixed waves for player 2, with StartAt values rising from 80 to 800. Every
    /// wave gets the same spawn and target lists, each holding one area string.
    /// </summary>
    public void SetupWaves()
    {
        List<WaveDataSet> waveList = new List<WaveDataSet>();
        List<string> spawnLocs = new List<string>();
        List<string> targetLocs = new List<string>();

        // Area names are turned into trigger strings before they are stored in the lists.
        spawnLocs.Add(UtilsAH_ConvertAreaToTriggerString("Player1"));
        targetLocs.Add(UtilsAH_ConvertAreaToTriggerString("Player2"));

        // Argument order is StartAt, Player, UnitData, then 1 and 0.0f, then the spawn and target
        // lists.
        waveList.Add(new WaveDataSet(80.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Slinger", 3)},
            {new UnitDataSet("Ba_Cav_Lancer", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(100.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Slinger", 4)},
            {new UnitDataSet("Ba_Inf_Spearman", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(130.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Slinger", 6)},
            {new UnitDataSet("Ba_Cav_Lancer", 4)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(180.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Bowman", 5)},
            {new UnitDataSet("Ba_Inf_Sapper", 8)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(210.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_MountedArcher", 8)},
            {new UnitDataSet("Ba_Cav_Lancer", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(250.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Spc_Priest", 3)},
            {new UnitDataSet("Ba_Inf_RoyalGuard", 7)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        // The same unit type appears in two separate UnitDataSet entries here, with values 5 and
        // 8.
        waveList.Add(new WaveDataSet(300.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Inf_RoyalGuard", 5)},
            {new UnitDataSet("Ba_Inf_RoyalGuard", 8)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(360.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_WarChariot", 9)},
            {new UnitDataSet("Ba_Cav_Lancer", 7)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(400.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Slinger", 2)},
            {new UnitDataSet("Ba_Cav_Lancer", 13)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(460.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_Slinger", 3)},
            {new UnitDataSet("Ba_Sie_SiegeTower", 1)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(500.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Arc_WarChariot", 12)},
            {new UnitDataSet("Ba_Inf_RoyalGuard", 12)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(530.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Cav_Lancer", 8)},
            {new UnitDataSet("Ba_Inf_Sapper", 9)},
            {new UnitDataSet("Ba_Sie_SiegeTower", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(560.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Cav_Lancer", 12)},
            {new UnitDataSet("Ba_Inf_Sapper", 15)},
            {new UnitDataSet("Ba_Sie_SiegeTower", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(600.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Cav_Lancer", 12)},
            {new UnitDataSet("Ba_Inf_Sapper", 10)},
            {new UnitDataSet("Ba_Inf_Spearman", 12)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        // The largest entry list: four unit types whose second values add up to 20 + 14 + 9 + 4 =
        // 47.
        waveList.Add(new WaveDataSet(720.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Cav_Lancer", 20)},
            {new UnitDataSet("Ba_Inf_Sapper", 14)},
            {new UnitDataSet("Ba_Arc_Slinger", 9)},
            {new UnitDataSet("Ba_Sie_SiegeTower", 4)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        waveList.Add(new WaveDataSet(800.0f, 2, new List<UnitDataSet>
        {
            {new UnitDataSet("Ba_Cav_Lancer", 15)},
            {new UnitDataSet("Ba_Inf_Sapper", 15)},
            {new UnitDataSet("Ba_Arc_Slinger", 12)},
            {new UnitDataSet("Ba_Sie_SiegeTower", 2)}
        }, 1, 0.0f, spawnLocs, targetLocs));

        // Each wave is passed to UtilsWA_SpawnWave in list order, with its own StartAt, unit data
        // and location lists.
        foreach (WaveDataSet wave in waveList)
        {
            UtilsWA_SpawnWave(wave.StartAt, wave.Player, wave.UnitData, wave.SpawnLocList, wave.TargetLocList);
        }
    }

    /// <summary>
    /// Logs the settings, adding CoopPlayerID only in coop. It then passes the repeat, elite and
    /// legendary flags to CommonMapSetup in that order.
    /// </summary>
    private void PostInitSetup()
    {
        if (_isMapCoop)
        {
            Info(
                "MAP SETTINGS: "
                + "bIsREPEAT:[" + _bIsRepeat + "], "
                + "bIsELITE:[" + _bIsElite + "], "
                + "bIsLEGENDARY:[" + _bIsLegendary + "], "
                + "region:[" + region + "], "
                + "MainPlayerID:[" + _mainPlayerId + "], "
                + "CoopPlayerID:[" + _coopPlayerId + "]"
            );
        }
        else
        {
            Info(
                "MAP SETTINGS: "
                + "bIsREPEAT:[" + _bIsRepeat + "], "
                + "bIsELITE:[" + _bIsElite + "], "
                + "bIsLEGENDARY:[" + _bIsLegendary + "], "
                + "region:[" + region + "], "
                + "MainPlayerID:[" + _mainPlayerId + "]"
            );
        }

        CommonMapSetup(
            _bIsRepeat,
            _bIsElite,
            _bIsLegendary
        );
    }

    // .. PARENT VARIABLES
    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    // .. PlayerGrouping
    private Class playerGroupingClass = new Class("player Grouping");

    // .. FightGenerator
    private string m_PopupTextResourceBonus = "{61954}";

    // .. CampHandler
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    /// <summary>
    /// Status values for TriggerEffect_SetTechStatus. Every call in this file passes
    /// m_TechStatusActive.
    /// </summary>
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    /// <summary>
    /// Eight entries, the same count as the rows of the three age tables below.
    /// </summary>
    private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
    /// <summary>
    /// Indexed [row, tier] with 8 rows and 3 tiers; each row's comment names it.
    /// </summary>
    private int[,] m_TechData_Age = new int[8, 3] // 8 Types of Age Techs, 3 Tiers
    {
        {    0,    1,    2 }, // TechAge_AoM
        {  110,  111,  112 }, // TechAge_SOD
        {  773,  774,  775 }, // TechAge_TOR
        {  830,  831,  832 }, // TechAge_AOC
        { 1917, 1918, 1919 }, // TechAge_TOA
        { 1483, 1418, 1419 }, // TechAge_TOT
        { 1573, 1574, 1575 }, // TechAge_AOF
        { 2365, 2366, 2367 }, // TechAge_DOT
    };
    /// <summary>
    /// Same 8 × 3 shape and row labels as m_TechData_Age. Some cells match that table and others
    /// differ.
    /// </summary>
    private int[,] m_TechData_ChampionAge = new int[8, 3] // 8 Types of Age Techs, 3 Tiers
    {
        {    0, 1498, 1179 }, // TechAge_AoM
        {  110,  111,  112 }, // TechAge_SOD
        { 1777, 1499, 1181 }, // TechAge_TOR
        { 1757, 1500, 1180 }, // TechAge_AOC
        { 1917, 1992, 1993 }, // TechAge_TOA
        { 1483, 1501, 1505 }, // TechAge_TOT
        { 1744, 1646, 1648 }, // TechAge_AOF
        { 2365, 2467, 2468 }, // TechAge_DOT
    };
    /// <summary>
    /// Same shape and row labels again. Most cells here hold -1.
    /// </summary>
    private int[,] m_TechData_DummyAge = new int[8, 3] // 8 Types of Age Techs, 3 Tiers
    {
        { -1, -1, -1 }, // TechAge_AoM
        { 442, 443, 444 }, // TechAge_SOD
        { -1, -1, -1 }, // TechAge_TOR
        { -1, -1, -1 }, // TechAge_AOC
        { -1, -1, -1 }, // TechAge_TOA
        { 1484, -1, -1 }, // TechAge_TOT
        { -1, -1, -1 }, // TechAge_AOF
        { -1, -1, -1 }, // TechAge_DOT
    };

    // .. Gametype_Handler
    private int _gtCurrentTrackingIndex = 1001;
    /// <summary>
    /// Level settings: 5 levels per tier, a maximum of 40 and a starting level of 20.
    /// </summary>
    private readonly int _gtLevelsPerTier = 5;
    private readonly int _gtMaxPlayerLevel = 40;
    /// <summary>
    /// The three nugget arrays run in parallel with five entries each. HP rises from 150 to 700,
    /// and both DPS arrays reach 0.7 at the last index.
    /// </summary>
    private readonly float[] _gtNuggetHp = new float[5] { 150.0f, 180.0f, 225.0f, 450.0f, 700.0f };
    private readonly float[] _gtNuggetMeleeDps = new float[5] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    private readonly float[] _gtNuggetRangedDps = new float[5] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    private readonly string _gtPlayerTier = "GT_PlayerTier";
    private readonly int _gtStartingPlayerLevel = 20;
    /// <summary>
    /// Has no initializer, so it is 0 until assigned.
    /// </summary>
    private int _gtPlayerLevel;

    // .. UnitGroup
    private int m_CurrentCampIndex = 1001;
    private int m_CurrentGroupIndex = 1001;

    private int m_CurrentForceCompleteIndex = 1;
    private int m_CurrentObjectIndex = 1;
    private int m_CurrentAreaIndex = 1;
    /// <summary>
    /// Population cap value of 180, held as a field.
    /// </summary>
    private int m_MaxPopAllowed = 180;

    // .. Map settings, read in Main
    private bool _bIsLegendary;
    /// <summary>
    /// Set in Main from IsREPEAT, bIsELITE and IsLEGENDARY (each defaulting to false), plus
    /// MainPlayerID and CoopPlayerID. PostInitSetup reads them back for the log and CommonMapSetup.
    /// </summary>
    private bool _bIsRepeat;
    private bool _bIsElite;
    private int _mainPlayerId;
    private int _coopPlayerId;
    private bool _isMapCoop;
}

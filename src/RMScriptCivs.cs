/*
 * Civ lookup tables for RMScript: six civ names, their unit-name prefixes, one military unit list
 * per civ and one factory list per civ, all kept in the same civ order. Each UnitTechInfo gives
 * the factory subtype that trains the unit, its name without the prefix, the earliest age it
 * appears and whether it is an advisor. A full unit name is the civ's prefix followed by that
 * name, as in Ba_Inf_RoyalGuard in the tests. The factory table gives every civ the same list, one
 * factory per FactorySubType, built by UtilsCH_GetFactories as the field is initialised.
 */
using System;
using System.Collections.Generic;

public partial class RMScript
{
    // .. Civ tables, all indexed like m_CivNameArray
    private string[] m_CivNameArray = new string[] { "Greek", "Egyptian", "Celtic", "Persian", "Babylonian", "Norse" };
    /// <summary>
    /// The prefix goes in front of unit and building names, so its order must match m_CivNameArray:
    /// a Babylonian player sits at index 4, and UtilsCH_GetFortress gives Ba_Bui_Fortress.
    /// </summary>
    private string[] m_CivPrefixArray = new string[] { "Gr_", "Eg_", "Ce_", "Pe_", "Ba_", "No_" };

    /// <summary>
    /// Rows must keep the m_CivNameArray order. Within a row, MinAge runs 1 to 4, and a fourth
    /// argument of true marks an advisor: Inf_Strategos, Spc_Pharaoh, Spc_Chieftain, Cav_Satrap and
    /// Inf_Jarl, with none in the Babylonian row. The random-unit tests expect advisors to be left
    /// out of picks. One name such as Sie_Ram can sit in several rows and takes each civ's prefix.
    /// Some subtypes belong to one civ: INF02 only to Persian, CAV02 only to Norse, and FORT and
    /// SPC02 only to Egyptian.
    /// </summary>
    private UnitTechInfo[][] m_MILITARY_UNITS = new UnitTechInfo[][]
    {
        new UnitTechInfo[] // Greek
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Hoplite", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Hypaspist", 2),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Strategos", 2, true),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Phalangite", 3),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Toxotes", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Peltast", 2),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Gastraphetes", 4),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Prodromos", 1),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Hippeus", 3),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Companion", 4),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_Ballista", 3),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Palintonon", 4),
        },
        new UnitTechInfo[] // Egyptian
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Spearman", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Axeman", 2),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Slinger", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Archer", 2),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Camel", 2),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Rider", 3),
            new UnitTechInfo(FactorySubType.FORT, "Inf_Medjay", 3),
            new UnitTechInfo(FactorySubType.FORT, "Cav_WarElephant", 4),
            new UnitTechInfo(FactorySubType.SPC02, "Spc_Priest", 3),
            new UnitTechInfo(FactorySubType.SPC02, "Spc_Pharaoh", 3, true),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_Ram", 4),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Catapult", 4),
        },
        new UnitTechInfo[] // Celtic
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Warrior", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Swordsman", 2),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Gaesatae", 4),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Slinger", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Javelineer", 3),
            new UnitTechInfo(FactorySubType.SPC01, "Spc_Druid", 1),
            new UnitTechInfo(FactorySubType.SPC01, "Spc_Chieftain", 2, true),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Horseman", 2),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Chariot", 3),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_Ram", 3),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Catapult", 4),
        },
        new UnitTechInfo[] // Persian
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Sparabara", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Takabara", 2),
            new UnitTechInfo(FactorySubType.INF02, "Inf_Immortal", 3),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Archer", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_HorseArcher", 3),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Asabara", 2),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Satrap", 3, true),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Cataphract", 4),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_Ram", 3),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_SiegeTower", 4),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Catapult", 4),
        },
        new UnitTechInfo[] // Babylonian
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Spearman", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Sapper", 2),
            new UnitTechInfo(FactorySubType.INF01, "Inf_RoyalGuard", 3),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Slinger", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Bowman", 2),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_MountedArcher", 3),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_WarChariot", 4),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Lancer", 2),
            new UnitTechInfo(FactorySubType.SPC01, "Spc_Priest", 2),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_SiegeTower", 3),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Catapult", 4),
        },
        new UnitTechInfo[] // Norse
        {
            new UnitTechInfo(FactorySubType.INF01, "Inf_Bondi", 1),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Huskarl", 2),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Jarl", 2, true),
            new UnitTechInfo(FactorySubType.INF01, "Inf_Berserker", 4),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_Bowman", 1),
            new UnitTechInfo(FactorySubType.ARC01, "Arc_AxeThrower", 3),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Raider", 1),
            new UnitTechInfo(FactorySubType.CAV01, "Cav_Rider", 3),
            new UnitTechInfo(FactorySubType.CAV02, "Cav_Scout", 2),
            new UnitTechInfo(FactorySubType.SIE01, "Sie_Ram", 3),
            new UnitTechInfo(FactorySubType.PALI, "Sie_Ballista", 4),
        },
    };

    /// <summary>
    /// One row per civ in m_CivNameArray order, and each call builds a separate array. Every civ
    /// gets a factory for every FactorySubType, even where its unit row has no unit of that
    /// subtype; the Greek row, for example, has no SPC01 unit but still gets an SPC01 factory.
    /// </summary>
    private FactoryTechInfo[][] m_MILITARY_FACTORIES = new FactoryTechInfo[][]
    {
        UtilsCH_GetFactories(), // Greek
        UtilsCH_GetFactories(), // Egyptian
        UtilsCH_GetFactories(), // Celtic
        UtilsCH_GetFactories(), // Persian
        UtilsCH_GetFactories(), // Babylonian
        UtilsCH_GetFactories(), // Norse
    };

    // One entry per FactorySubType, each producing units of its own subtype.
    private static FactoryTechInfo[] UtilsCH_GetFactories()
    {
        List<FactoryTechInfo> factories = new List<FactoryTechInfo>();
        // Enum.GetValues returns the members in ascending numeric order, so the ten entries run
        // from ARC01 to SPC02 as the enum declares them. Adding a member to FactorySubType adds a
        // factory to every civ.
        foreach (FactorySubType subType in Enum.GetValues<FactorySubType>())
        {
            factories.Add(new FactoryTechInfo(subType));
        }
        return factories.ToArray();
    }
}

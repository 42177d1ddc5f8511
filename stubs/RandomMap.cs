// Stand-in of the game engine that compiles, creates and starts map scripts. It is no engine: it
// holds what a host knows (the scenario's variables, the players, the named areas) and records what
// the script asks of it (triggers with their conditions and effects, the log, the status text, the
// terrain and the scenario). It decides no rule of the script's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class Class
{
    public Class(string name)
    {
    }
}

public class TerrainData
{
}

public enum TerrainPickerRegionType
{
}

public class AnimalCollective
{
}

public class Trigger
{
    public string Name;
    public string Arguments;
    public List<string> Conditions = new List<string>();
    public List<string> Effects = new List<string>();
}

public abstract class RandomMap
{
    // What the host knows
    public Dictionary<string, string> Variables = new Dictionary<string, string>();
    public string region = "";
    private readonly List<(string Civ, int Team, bool Human)> m_Players = new List<(string, int, bool)>();
    private readonly Dictionary<string, (float X, float Z)> m_Areas = new Dictionary<string, (float, float)>();
    private readonly Random m_Random = new Random();

    // What the script asked for
    public List<Trigger> Triggers = new List<Trigger>();
    public List<string> Log = new List<string>();
    public string StatusText = "";
    public string Terrain;
    public string Scenario;

    public abstract void Main();

    public void AddPlayer(string civ, int team, bool human)
    {
        m_Players.Add((civ, team, human));
    }

    public void AddArea(string name, float x, float z)
    {
        m_Areas[name] = (x, z);
    }

    // Player 0 is the world's, so the players run from 1 to cNumberPlayers - 1.
    public int cNumberPlayers => m_Players.Count + 1;

    public int GetPlayerTeam(int playerId) => m_Players[playerId - 1].Team;

    public bool IsPlayerHuman(int playerId) => m_Players[playerId - 1].Human;

    public string GetPlayerCiv(int playerId) => m_Players[playerId - 1].Civ;

    public bool TryGetAreaCenter(string areaName, out float x, out float z)
    {
        bool found = m_Areas.TryGetValue(areaName, out (float X, float Z) center);
        (x, z) = center;
        return found;
    }

    public bool VariableGet(string name, bool defaultValue) => Variables.TryGetValue(name, out string value) ? bool.Parse(value) : defaultValue;

    public int VariableGet(string name, int defaultValue) => Variables.TryGetValue(name, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

    public string VariableGet(string name, string defaultValue) => Variables.TryGetValue(name, out string value) ? value : defaultValue;

    public int RandInt(int min, int max) => m_Random.Next(min, max + 1);

    public void Info(string text) => Log.Add(text);

    public void SetStatusText(string text, float progress) => StatusText = text;

    public void GetTerrain(string terrainName) => Terrain = terrainName;

    public void InitializeFromScenario(string scenarioFile) => Scenario = scenarioFile;

    public void SetSkipBeautify(bool skip)
    {
    }

    public void PlaceExternalObjects(Class objectClass, float minDistance)
    {
    }

    public void CreateTrigger(string name, bool active, bool runOnce) => AddTrigger(name, active, runOnce);

    public void CreateTrigger(string name, bool active, bool runOnce, bool loop, int priority, bool hidden, bool paused) => AddTrigger(name, active, runOnce, loop, priority, hidden, paused);

    public void TriggerCondition_Timer(float seconds) => Triggers[^1].Conditions.Add(Call("TriggerCondition_Timer", seconds));

    public void TriggerEffect_SetTechStatus(int playerId, int techId, int status) => Triggers[^1].Effects.Add(Call("TriggerEffect_SetTechStatus", playerId, techId, status));

    public void TriggerEffect_ModifyProtoData(int playerId, string protoUnit, string field, float added, float factor) => Triggers[^1].Effects.Add(Call("TriggerEffect_ModifyProtoData", playerId, protoUnit, field, added, factor));

    public void TriggerEffect_CreateUnitsAndSend(int playerId, string protoUnit, int count, string spawnLocation, string targetLocation) => Triggers[^1].Effects.Add(Call("TriggerEffect_CreateUnitsAndSend", playerId, protoUnit, count, spawnLocation, targetLocation));

    private void AddTrigger(string name, params object[] arguments)
    {
        Triggers.Add(new Trigger { Name = name, Arguments = string.Join(", ", arguments.Select(Text)) });
    }

    private static string Call(string name, params object[] arguments) => name + "(" + string.Join(", ", arguments.Select(Text)) + ")";

    private static string Text(object value) => value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
}

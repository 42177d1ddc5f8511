// Plays the engine's part: player=CIV,TEAM,human|ai and area=NAME,X,Z arguments set up the players
// and the scenario's named areas, every other NAME=VALUE is a scenario variable.
using System;
using System.Globalization;

RMScript map = new RMScript();
foreach (string arg in args)
{
    string[] pair = arg.Split('=', 2);
    string[] parts = pair[1].Split(',');
    switch (pair[0])
    {
        case "player":
            map.AddPlayer(parts[0], int.Parse(parts[1]), parts[2] == "human");
            break;
        case "area":
            map.AddArea(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
            break;
        default:
            map.Variables[pair[0]] = pair[1];
            break;
    }
}

map.Main();

Console.WriteLine("Status: " + map.StatusText);
foreach (string line in map.Log)
{
    Console.WriteLine("Info: " + line);
}
foreach (Trigger trigger in map.Triggers)
{
    Console.WriteLine("Trigger " + trigger.Name + " (" + trigger.Arguments + ")");
    trigger.Conditions.ForEach(condition => Console.WriteLine("    if " + condition));
    trigger.Effects.ForEach(effect => Console.WriteLine("    do " + effect));
}

// Sets up the engine's stand-in as the example host does.
static class Host
{
    /// <summary>
    /// Each player string reads CIV,TEAM,human|ai and takes the next id from 1. Areas Player1 at
    /// (20, 30) and Player2 at (180, 170) are added on every map.
    /// </summary>
    public static RMScript Map(params string[] players)
    {
        RMScript map = new RMScript();
        foreach (string player in players)
        {
            string[] parts = player.Split(',');
            map.AddPlayer(parts[0], int.Parse(parts[1]), parts[2] == "human");
        }
        map.AddArea("Player1", 20, 30);
        map.AddArea("Player2", 180, 170);
        return map;
    }

    /// <summary>
    /// Stores each NAME=VALUE as a scenario variable and then runs Main once on that same map.
    /// </summary>
    public static RMScript Run(RMScript map, params string[] variables)
    {
        foreach (string variable in variables)
        {
            string[] pair = variable.Split('=');
            map.Variables[pair[0]] = pair[1];
        }
        map.Main();
        return map;
    }

    /// <summary>
    /// Default map: a Greek human, player 1 on team 1, against a Babylonian AI, player 2 on team 2.
    /// </summary>
    public static RMScript Run(params string[] variables) => Run(Map("Greek,1,human", "Babylonian,2,ai"), variables);

    /// <summary>
    /// Single throws unless exactly one trigger has the given name.
    /// </summary>
    public static List<string> Effects(RMScript map, string triggerName) => map.Triggers.Single(trigger => trigger.Name == triggerName).Effects;
}

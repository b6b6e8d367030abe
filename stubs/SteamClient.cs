// Stand-in for the Steam client: keeps in memory the achievements set and the stats stored.
using System.Collections.Generic;

public static class SteamClient
{
    /// <summary>
    /// Every achievement set, in order; setting one twice lists it twice.
    /// </summary>
    public static readonly List<string> achievements = new List<string>();
    public static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

    public static bool GetAchievement(string name) { return achievements.Contains(name); }
    public static void SetAchievement(string name) { achievements.Add(name); }

    public static int GetStat(string name)
    {
        int value;
        stats.TryGetValue(name, out value);
        return value;
    }

    public static void SetStat(string name, int value) { stats[name] = value; }
}

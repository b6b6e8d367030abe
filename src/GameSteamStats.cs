using UnityEngine;

/// <summary>
/// Counts killed enemies in the Steam stats.
/// </summary>
public class GameSteamStats : MonoBehaviour {

    public void SendSnakeStats()
    {
        SteamClient.SetStat("STAT_SNAKES_KILLED", SteamClient.GetStat("STAT_SNAKES_KILLED") + 1);
    }
}

using UnityEngine;

/// <summary>
/// Hands achievements to the Steam client. Callers send some every frame, so one that Steam
/// already holds is not sent again.
/// </summary>
public class Steamworks : MonoBehaviour {

    public void GetAchievementToPlayer(string achievementName)
    {
        if (!SteamClient.GetAchievement(achievementName))
            SteamClient.SetAchievement(achievementName);
    }
}

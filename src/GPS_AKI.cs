using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Leaderboard over the social API. ShowLeaderboard signs the player in first when needed and
/// opens the leaderboard only after a successful sign-in.
/// </summary>
public class GPS_AKI : MonoBehaviour {

    public static GPS_AKI Static;

    void Awake()
    {
        if (Static == null)
        {
            Static = this;
        }
        else if (Static != this)
        {
            Destroy(gameObject);
        }
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            return;
        }
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("Leaderboard: sign-in failed, leaderboard not shown");
            }
        });
    }
}

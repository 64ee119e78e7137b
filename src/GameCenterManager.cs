using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// The leaderboard calls do nothing here. Calls to them are accepted but have no effect.
/// </summary>
public class GameCenterManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        LoginLeaderBoard();
    }

    static void LoginLeaderBoard()
    {
    }

    public static void OpenLeaderboard()
    {
    }

    public static void ReportScore(int score)
    {
    }
}

// Stand-in for the leaderboard and achievements service (Game Center / Play Games), a sign-in service that is not
// rebuilt: it prints what it is asked, and HighScore posts the saved best of the mode it is told.
using UnityEngine;

public class LeaderboardService : MonoBehaviour
{
    public int posted;

    void Say(string what) => System.Console.WriteLine(gameObject.name + ": " + what);

    public void ShowLeaderboard() => Say("ShowLeaderboard");
    public void ShowAchievements() => Say("ShowAchievements");
    public void UnlockAchievement(int which) => Say("UnlockAchievement " + which);

    // Posted again only when the best changes: the game sends it every frame while the new-record banner shows.
    public void HighScore(bool random)
    {
        int best = PlayerPrefs.GetInt(random ? "bestScoreRandom" : "bestScorePreset");
        if (best != posted)
            Say("HighScore " + (random ? "random " : "preset ") + (posted = best));
    }
}

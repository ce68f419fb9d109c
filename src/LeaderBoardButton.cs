/*
 * Shows or hides this button's sprite and collider every frame based on the loaded scene index and
 * whether the restart button is active. A click sends a leaderboard or achievements request by
 * message to one of two service objects, picked by the game controller's random flag. HighScore
 * and Achievements route their messages the same way.
 */
using System;
using UnityEngine;

[Serializable]
public class LeaderBoardButton : MonoBehaviour
{
    public GameObject iosGameCenterRandom;
    public GameObject androidPlayStoreRandom;
    public GameObject iosGameCenterPreset;
    public GameObject androidPlayStorePreset;
    [NonSerialized]
    public static LeaderBoardButton leaderBoardButton;
    public SpriteRenderer img;
    public BoxCollider2D col;
    public bool enableLeaderboard;
    public bool achievementButton;

    public virtual void Update()
    {
        // The static reference is filled from this object's own component and is never overwritten
        // once set.
        if (leaderBoardButton == null)
            leaderBoardButton = (LeaderBoardButton)gameObject.GetComponent(typeof(LeaderBoardButton));

        // Scene 0 always hides the button, while scene 3 or a negative index leaves the last
        // visibility unchanged.
        if (Application.loadedLevel > 0 && Application.loadedLevel != 3)
        {
            if (RestartScript.restartButton.activeInHierarchy && Application.loadedLevel != 3)
                enableLeaderboard = true;
            else
                enableLeaderboard = false;
        }
        else if (Application.loadedLevel == 0)
            enableLeaderboard = false;

        img.enabled = enableLeaderboard;
        col.enabled = enableLeaderboard;
    }

    public virtual void Clicky()
    {
        if (GameControllerScript.gameControllerScript.random)
        {
            if (!achievementButton)
                androidPlayStoreRandom.SendMessage("ShowLeaderboard");
            else
                androidPlayStoreRandom.SendMessage("ShowAchievements");
        }
        else
        {
            if (!achievementButton)
                androidPlayStorePreset.SendMessage("ShowLeaderboard");
            else
                androidPlayStorePreset.SendMessage("ShowAchievements");
        }
    }

    public virtual void OnMouseDown()
    {
        Clicky();
    }

    public virtual void HighScore()
    {
        // The argument is true for random mode and false for preset mode.
        if (GameControllerScript.gameControllerScript.random)
            androidPlayStoreRandom.SendMessage("HighScore", true);
        else
            androidPlayStorePreset.SendMessage("HighScore", false);
    }

    public virtual void Achievements(int whichToUnlock)
    {
        if (GameControllerScript.gameControllerScript.random)
            androidPlayStoreRandom.SendMessage("UnlockAchievement", whichToUnlock);
        else
            androidPlayStorePreset.SendMessage("UnlockAchievement", whichToUnlock);
    }

    public virtual void Main()
    {
    }
}

/*
 * Keeps one copy of this object alive across scene loads and stores in a static flag whether the
 * "normalCompleted" preference equals 1, refreshing it on Start and after every level load; a
 * second copy is destroyed in Awake, before its Start can run.
 */
using UnityEngine;

public class LeaderboardInitializeScript : MonoBehaviour {

    public static GameObject leaderBoards;

    public static bool beatNormalGame;

	// Use this for initialization
    void Awake()
    {
        if(leaderBoards != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);

            leaderBoards = gameObject;
        }
    }

    void BeatGame()
    {
        if (PlayerPrefs.GetInt("normalCompleted") == 1)
        {
            beatNormalGame = true;
        }
        else
        {
            beatNormalGame = false;
        }
    }

    void Start()
    {
        BeatGame();
    }
    void OnLevelWasLoaded()
    {
        BeatGame();
    }
	
}

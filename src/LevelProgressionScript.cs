/*
 * Swaps which level object is active, using the current level number from the game controller.
 */
using UnityEngine;

public class LevelProgressionScript : MonoBehaviour {

    public GameObject[] levels;

    public static LevelProgressionScript levelProgressionScript;
    void Start()
    {
        levelProgressionScript = (LevelProgressionScript)GetComponent(typeof(LevelProgressionScript));
    }

    public void ChangeLevel()
    {
        // Level numbers count from 1: with currentLevel 3, levels[1] is hidden and levels[2]
        // shown, so currentLevel must be at least 2.
        levels[GameControllerScript.gameControllerScript.currentLevel -2].SetActive(false);
        levels[GameControllerScript.gameControllerScript.currentLevel -1].SetActive(true);
    }
}

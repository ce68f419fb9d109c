/*
 * Tests starts PlayLevel, which plays the click sound once per instance, waits 0.27 seconds, and
 * then loads the scene whose index is level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class StartButtonScript : MonoBehaviour
{
    public int level;
    public AudioClip sound;
    public bool played;
    //For normal badge
    public Image img;

    public void Start()
    {
        played = false;
    }

    public IEnumerator PlayLevel()
    {
        if (!played)
        {
            played = true;
            // VolumeScript stores SFX as 0 or 1, so the clip plays either silent or at full
            // volume.
            AudioSource.PlayClipAtPoint(sound, transform.position, PlayerPrefs.GetInt("SFX"));
        }
        yield return new WaitForSeconds(.27f);
        Application.LoadLevel(level);
    }

    public void Tests()
    {
        StartCoroutine(PlayLevel());
    }

    public void Update()
    {
        if (level == 1)
        {
            img.enabled = LeaderboardInitializeScript.beatNormalGame;
        }
    }
}

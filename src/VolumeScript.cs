/*
 * Drives a mute toggle for music or for sound effects, chosen by the music flag, and keeps its
 * state in PlayerPrefs. Awake sets the sprite from the stored value or, on the first run, writes
 * default settings. OnMouseDown flips the stored value and the sprite together. sprites[0] shows
 * the on state and sprites[1] the muted one, so the array needs at least two entries.
 */
using UnityEngine;

[System.Serializable]
public class VolumeScript : MonoBehaviour
{
    public Sprite[] sprites;
    public SpriteRenderer sr;
    public bool music;

    public void Awake()
    {
        // FirstTime stays 0 until the else branch sets it, so the defaults are written only once.
        // On that first run the sprite is left as it was.
        if (PlayerPrefs.GetInt("FirstTime") == 1)
        {
            float muteVol = PlayerPrefs.GetFloat("Music");
            int muteSFX = PlayerPrefs.GetInt("SFX");

            if (music)
            {
                if (PlayerPrefs.GetFloat("Music") == 0)
                {
                    sr.sprite = sprites[1];
                }
                else
                {
                    sr.sprite = sprites[0];
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("SFX") == 0)
                {
                    sr.sprite = sprites[1];
                }
                else
                {
                    sr.sprite = sprites[0];
                }
            }
        }
        else
        {
            PlayerPrefs.SetFloat("Music", 0.5f);
            PlayerPrefs.SetInt("SFX", 1);
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("numContinues", 10);
            PlayerPrefs.SetFloat("totalPlayTime", 0);
            PlayerPrefs.SetInt("timesDied", 0);
            PlayerPrefs.SetInt("timesWatchedVideo", 0);
            PlayerPrefs.SetInt("timesBoughtTen", 0);
            PlayerPrefs.SetInt("timesBoughtTwenty", 0);
            PlayerPrefs.SetInt("normalCompleted", 0);
            PlayerPrefs.SetInt("GivenContinues", 0);
        }
    }

    public void OnMouseDown()
    {
        if (music)
        {
            // Any stored value other than exactly 0.5 counts as muted here and is reset to 0.5.
            // Likewise, any SFX value other than 1 becomes 1.
            if (PlayerPrefs.GetFloat("Music") == 0.5f)
            {
                sr.sprite = sprites[1];
                PlayerPrefs.SetFloat("Music", 0);
            }
            else
            {
                sr.sprite = sprites[0];
                PlayerPrefs.SetFloat("Music", 0.5f);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                sr.sprite = sprites[1];
                PlayerPrefs.SetInt("SFX", 0);
            }
            else
            {
                sr.sprite = sprites[0];
                PlayerPrefs.SetInt("SFX", 1);
            }
        }
    }
}

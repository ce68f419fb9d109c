/*
 * Keeps a single music object alive across scenes and caps the frame rate at 60. Each frame it
 * sets the volume from the "Music" preference, muting it whenever timeScale is not exactly 1, such
 * as 0.
 */
using UnityEngine;

public class MusicLoopScript : MonoBehaviour {

    public AudioSource audsrc;

    public static GameObject music;

    void Awake()
    {
        if(music != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);

            music = gameObject;
        }
        Application.targetFrameRate = 60;
    }
	void Update () {
        if (Time.timeScale == 1)
            audsrc.volume = PlayerPrefs.GetFloat("Music");
        else
            audsrc.volume = 0;
	}
}

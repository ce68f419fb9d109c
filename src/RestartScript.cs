/*
 * Starts coroutines that play a click sound and, after 0.27 seconds, load a scene: Tests reloads
 * the current scene and MenuClick loads scene 0. The played flag lets the sound play only once per
 * instance, so repeated presses before the load don't stack it. Awake publishes the object in a
 * static field.
 */
using UnityEngine;
using System.Collections;

public class RestartScript : MonoBehaviour {

    public AudioClip sound;
    public bool played;
    public static GameObject restartButton;

    void Awake()
    {
        restartButton = gameObject;
    }
	// Use this for initialization
	void Start () {
        played = false;
	}
	
    public IEnumerator Restart()
    {
        if (!played)
        {
            played = true;
            AudioSource.PlayClipAtPoint(sound, transform.position, PlayerPrefs.GetInt("SFX"));
        }
        yield return new WaitForSeconds(0.27f);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Tests()
    {
        StartCoroutine(Restart());
    }

    public void MenuClick()
    {
        StartCoroutine(Menu());
    }
    public IEnumerator Menu()
    {
        if (!played)
        {
            played = true;
            AudioSource.PlayClipAtPoint(sound, transform.position, PlayerPrefs.GetInt("SFX"));
        }
        yield return new WaitForSeconds(0.27f);
        Application.LoadLevel(0);
    }
}

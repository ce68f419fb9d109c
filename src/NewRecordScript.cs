/*
 * Blinks a sprite by toggling its renderer every 0.5 seconds, starting 0.5 seconds after Start.
 */
using UnityEngine;

public class NewRecordScript : MonoBehaviour {

    public SpriteRenderer sr;

    void Start()
    {
        InvokeRepeating("Blink", 0.5f, 0.5f);
    }
    public void Blink()
    {
        if (sr.enabled)
            sr.enabled = false;
        else
            sr.enabled = true;
    }
}

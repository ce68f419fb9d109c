/*
 * Places a pickup key and lets the player collect it. When the game controller's random flag is
 * set, Start and OnEnable each roll a position on the left or right side and in the upper or lower
 * half. Update keeps re-rolling x while the key sits within 2 units of the door on the same half,
 * and caps y at 2.2. Touching the Player plays a sound, increments the controller's keysNeeded
 * counter and deactivates the key.
 */
using UnityEngine;

public class KeyScript : MonoBehaviour
{
    public bool key1;
    public Transform door;
    public AudioClip sound;
    // Use this for initialization
    void Start()
    {
        if (GameControllerScript.gameControllerScript.random == true)
        {
            // Picks a side: 0 puts x in -6.701..-1.01 and 1 puts it in 1..6.701, so the key never
            // lands between -1.01 and 1.
            int ran = Random.Range(0, 2);
            if (ran == 0)
            {
                float x = Random.Range(-6.701f, -1.01f);
                Vector3 temp = transform.position;
                temp.x = x;
                transform.position = temp;
            }
            else
            {
                float x = Random.Range(1f, 6.701f);
                Vector3 temp = transform.position;
                temp.x = x;
                transform.position = temp;
            }
            // key1 keys go in the upper half (y 0.2..1.26); any other key gets a y between -0.2
            // and -1.26, in the lower half.
            if (key1)
            {
                float y = Random.Range(0.2f, 1.26f);
                Vector3 temp = transform.position;
                temp.y = y;
                transform.position = temp;
            }
            else
            {
                float y = Random.Range(-0.2f, -1.26f);
                Vector3 temp = transform.position;
                temp.y = y;
                transform.position = temp;
            }
        }
    }
    /// <summary>
    /// Repeats Start's placement each time the key is activated. On first activation OnEnable runs
    /// before Start, so Start's roll is the one that stays.
    /// </summary>
    void OnEnable()
    {
        if (GameControllerScript.gameControllerScript.random == true)
        {
            int ran = Random.Range(0, 2);
            if (ran == 0)
            {
                float x = Random.Range(-6.701f, -1.01f);
                Vector3 temp = transform.position;
                temp.x = x;
                transform.position = temp;
            }
            else
            {
                float x = Random.Range(1f, 6.701f);
                Vector3 temp = transform.position;
                temp.x = x;
                transform.position = temp;
            }
            if (key1)
            {
                float y = Random.Range(0.2f, 1.26f);
                Vector3 temp = transform.position;
                temp.y = y;
                transform.position = temp;
            }
            else
            {
                float y = Random.Range(-0.2f, -1.26f);
                Vector3 temp = transform.position;
                temp.y = y;
                transform.position = temp;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(sound, transform.position, PlayerPrefs.GetInt("SFX"));
            // The count rises before the key deactivates itself, so each activation of the key
            // adds to it at most once.
            GameControllerScript.gameControllerScript.keysNeeded++;
            gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (GameControllerScript.gameControllerScript.random == true)
        {
            // Equal scale.y on door and key means they share a half. While they are within 2 units
            // horizontally, a fresh x is rolled every frame until they are apart. Example: door x
            // 2.0 and key x 3.5 give 1.5 < 2, so x is rolled again.
            if (Mathf.Abs(door.position.x - transform.position.x) < 2)
            {
                if (transform.localScale.y == door.localScale.y)
                {
                    int ran = Random.Range(0, 2);
                    if (ran == 0)
                    {
                        float x = Random.Range(-6.701f, -1.01f);
                        Vector3 temp = transform.position;
                        temp.x = x;
                        transform.position = temp;
                    }
                    else
                    {
                        float x = Random.Range(1f, 6.701f);
                        Vector3 temp = transform.position;
                        temp.x = x;
                        transform.position = temp;
                    }
                }
            }
            if (transform.position.y > 2.2f)
            {
                Vector3 temp = transform.position;
                temp.y = 2.2f;
                transform.position = temp;
            }
        }
    }
}

/*
 * Kills the player on contact and, when the game controller's random flag is set, moves the spike
 * to a random whole-number x on the left or right side. Start and OnDisable each pick that
 * position once. While the spike sits within 2 units of the door, Update keeps rerolling it, and
 * it nudges either key vertically away when the key overlaps the spike. On a player hit, it starts
 * the death coroutine, reports to analytics, and then swaps the live player object for the dead
 * one.
 */
using UnityEngine;

[System.Serializable]
public class SpikeScript : MonoBehaviour
{
    //For anticipate
    public Transform door;
    public Transform player;
    public BoxCollider2D col;
    public Transform key1;
    public Transform key2;

    /// <summary>
    /// The parameter hides the col field, so col here is the collider that entered, not the spike's
    /// own BoxCollider2D.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col)
    {
        //For death
        if (col.gameObject.tag == "Player")
        {
            // Start the death routine on this spike: the player is turned off below, which would stop it there.
            StartCoroutine(PlayerScript.playerScript.Death());
            // SendMessage is synchronous, so the three setter messages reach the analytics object
            // before RecordDeath does.
            PlayerScript.playerScript.analyticsObject.SendMessage("setKilledBy", gameObject.name);
            PlayerScript.playerScript.analyticsObject.SendMessage("setLevel", GameControllerScript.gameControllerScript.currentLevel);
            PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot", GameControllerScript.gameControllerScript.random);
            PlayerScript.playerScript.analyticsObject.SendMessage("RecordDeath");
            PlayerScript.player.SetActive(false);
            PlayerScript.deadPlayer.SetActive(true);
        }
    }

    public void Start()
    {
        //For changing spike pos
        if (GameControllerScript.gameControllerScript.random)
        {
            // Integer Random.Range excludes its maximum, so delR is 0 or 1. The left range gives x
            // from -7 to -3 and the right from 2 to 7, so x never falls between -2 and 1.
            int delR = Random.Range(0, 2);

            if (delR == 0)
            {
                int randx = Random.Range(-7, -2);
                Vector3 pos = this.transform.position;
                pos.x = randx;
                this.transform.position = pos;
            }
            else
            {
                int randx = Random.Range(2, 8);
                Vector3 pos = this.transform.position;
                pos.x = randx;
                this.transform.position = pos;
            }
        }
    }

    public void OnDisable()
    {
        // Uses the same reroll as Start, so the spike holds a fresh position for its next
        // enabling.
        if (GameControllerScript.gameControllerScript.random)
        {
            int delR = Random.Range(0, 2);

            if (delR == 0)
            {
                int randx = Random.Range(-7, -2);
                Vector3 pos = this.transform.position;
                pos.x = randx;
                this.transform.position = pos;
            }
            else
            {
                int randx = Random.Range(2, 8);
                Vector3 pos = this.transform.position;
                pos.x = randx;
                this.transform.position = pos;
            }
        }
    }

    public void Update()
    {
        if (GameControllerScript.gameControllerScript.random)
        {
            //For door
            if (Mathf.Abs(door.position.x - this.transform.position.x) < 2)
            {
                // This check runs every frame, so the reroll repeats until x lands 2 or more from
                // the door. With the door at 4, a spike at 3 rerolls and one at 6 stays.
                if (this.transform.localScale.y == door.localScale.y)
                {

                    int delR = Random.Range(0, 2);

                    if (delR == 0)
                    {
                        int randx = Random.Range(-7, -2);
                        Vector3 pos = this.transform.position;
                        pos.x = randx;
                        this.transform.position = pos;
                    }
                    else
                    {
                        int randx = Random.Range(2, 8);
                        Vector3 pos = this.transform.position;
                        pos.x = randx;
                        this.transform.position = pos;
                    }

                }
            }

            //keyanticipate
            if (Mathf.Abs(key1.position.y - this.transform.position.y) < 1.3f)
            {
                if (this.transform.localScale.y == key1.localScale.y)
                {
                    if (Mathf.Abs(key1.position.x - this.transform.position.x) < 2)
                    {
                        // Key1 is always pushed up and key2 always down, by 0.6 per frame, until
                        // the vertical gap reaches 1.3. A key 0.5 above the spike moves to 1.1,
                        // then 1.7, then stops.
                        float newY = key1.gameObject.transform.position.y + 0.6f;
                        Vector3 pos = key1.gameObject.transform.position;
                        pos.y = newY;
                        key1.gameObject.transform.position = pos;
                    }
                }
            }

            if (Mathf.Abs(key2.position.y - this.transform.position.y) < 1.3f)
            {
                if (this.transform.localScale.y == key2.localScale.y)
                {
                    if (Mathf.Abs(key2.position.x - this.transform.position.x) < 2)
                    {
                        float newY = key2.gameObject.transform.position.y - 0.6f;
                        Vector3 pos = key2.gameObject.transform.position;
                        pos.y = newY;
                        key2.gameObject.transform.position = pos;
                    }
                }
            }
        }
    }
}

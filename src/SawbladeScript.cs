/*
 * Controls a spinning saw hazard. Update colours it and sets its gravity by the half it is in,
 * turns off its particle trails past x = ±7 and destroys it past ±15. Touching the player starts
 * the death sequence, reports to the analytics object and shows blood. upAndDown blades get random
 * positions at y = ±4 and keep their collider only 0.2 seconds after each enable; floater blades
 * drop their collider after a collision.
 */
using UnityEngine;
using System.Collections;

public class SawbladeScript : MonoBehaviour {

    public Rigidbody2D rb2D;
    public SpriteRenderer sr;
    public GameObject[] blood;
    public ParticleSystem[] pr;
    public Vector3 oldVeloc;
    public bool hit;
    public bool upAndDown;
    public CircleCollider2D circCol;
    public bool floater;

    /// <summary>
    /// Runs as a coroutine. upAndDown blades wait 0.2 seconds, the same span as UpAndDownEnabled's
    /// window, then lose their collider and, in random mode, move to a random side and half. Every
    /// blade gets its spin after one end-of-frame wait.
    /// </summary>
    IEnumerator Start()
    {
        if (upAndDown == true)
        {
            yield return new WaitForSeconds(0.2f);
            circCol.enabled = false;
            if (GameControllerScript.gameControllerScript.random == true)
            {
                int ran;
                ran = Random.Range(0, 2);
                if (ran == 0)
                {
                    // x is picked left of centre (-6.701..-1.001) or right of it (1..6.701), and y
                    // is then set to -4 or 4.
                    float x = Random.Range(-6.701f, -1.001f);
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
                int ran2;
                ran2 = Random.Range(0, 2);
                if (ran2 == 0)
                {
                    Vector3 temp = transform.position;
                    temp.y = -4;
                    transform.position = temp;
                }
                else
                {
                    Vector3 temp = transform.position;
                    temp.y = 4;
                    transform.position = temp;
                }
            }
        }
        yield return new WaitForEndOfFrame();
        // Torque sign follows scale.x, so a mirrored blade spins the other way.
        rb2D.AddTorque(80 * transform.localScale.x);
    }

    /// <summary>
    /// On first activation OnEnable runs before Start, so the collider window opens then too.
    /// </summary>
    void OnEnable()
    {
        if(upAndDown)
            StartCoroutine(UpAndDownEnabled());
    }

	// Update is called once per frame
	void Update () {
        // Below y = 0 gravity is reversed to -1, like the player's, and the four trail systems in
        // pr get their gravity flipped too, but only while x is within ±7. At exactly y = 0
        // nothing changes.
        if (transform.position.y < 0)
        {
            sr.color = Color.white;
            rb2D.gravityScale = -1;
            if (transform.position.x < 7 && transform.position.x > -7)
            {
                pr[0].gravityModifier = -0.5f;
                pr[1].gravityModifier = -0.5f;
                pr[2].gravityModifier = -0.5f;
                pr[3].gravityModifier = -0.5f;
            }
        
    }
        if(transform.position.y > 0)
        {
            sr.color = Color.black;
            rb2D.gravityScale = 1;
            if (transform.position.x < 7 && transform.position.x > -7)
            {
                pr[0].gravityModifier = 0.5f;
                pr[1].gravityModifier = 0.5f;
                pr[2].gravityModifier = 0.5f;
                pr[3].gravityModifier = 0.5f;
            }
        }

        // Emission stops once the blade leaves the ±7 band, and the object is destroyed past ±15.
        if(transform.position.x > 7 || transform.position.x < -7)
        {
            pr[0].enableEmission = false;
            pr[1].enableEmission = false;
            pr[2].enableEmission = false;
            pr[3].enableEmission = false;
        }

        if (transform.position.x > 15 || transform.position.x < -15)
            Destroy(gameObject);

        // Once the player has continued, the blood on every blade is hidden again, each frame
        // while continued stays true.
        if (PlayerScript.playerScript.continued == true)
        {
            blood[0].SetActive(false);
            blood[1].SetActive(false);
            blood[2].SetActive(false);
            blood[3].SetActive(false);
        }
	}

    /// <summary>
    /// Declared as a coroutine so it can wait for the end of the frame before a floater blade loses
    /// its collider.
    /// </summary>
    IEnumerator OnCollisionEnter2D(Collision2D col)
    {
        if (floater == true)
        {
            yield return new WaitForEndOfFrame();
            circCol.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            hit = true;
            GameControllerScript.gameControllerScript.StartCoroutine(PlayerScript.playerScript.Death());
            // The analytics object gets the blade's name, the level and the random flag before
            // RecordDeath is sent.
            PlayerScript.playerScript.analyticsObject.SendMessage("setKilledBy", gameObject.name);
            PlayerScript.playerScript.analyticsObject.SendMessage("setLevel", GameControllerScript.gameControllerScript.currentLevel);
            PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot", GameControllerScript.gameControllerScript.random);
            PlayerScript.playerScript.analyticsObject.SendMessage("RecordDeath");
            blood[0].SetActive(true);
            blood[1].SetActive(true);
            blood[2].SetActive(true);
            blood[3].SetActive(true);
            // Swaps the live player for the dead body; the Death coroutine runs on the game
            // controller, so it keeps going.
            PlayerScript.player.SetActive(false);
            PlayerScript.deadPlayer.SetActive(true);
        }
    }
    public void KillMe()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Re-rolls an upAndDown blade's position whenever it is disabled, without checking the random
    /// flag, so its next enable finds it at a new spot.
    /// </summary>
    void OnDisable()
    {
        if (upAndDown == true)
        {
            int ran;
            ran = Random.Range(0, 2);
            if (ran == 0)
            {
                float x = Random.Range(-6.701f, -1.001f);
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
            int ran2;
            ran2 = Random.Range(0, 2);
            if (ran2 == 0)
            {
                Vector3 temp = transform.position;
                temp.y = -4;
                transform.position = temp;
            }
            else
            {
                Vector3 temp = transform.position;
                temp.y = 4;
                transform.position = temp;
            }
        }
    }

    /// <summary>
    /// On every enable, opens a 0.2-second collider window with a fresh spin push, then closes it.
    /// </summary>
    IEnumerator UpAndDownEnabled()
    {
        circCol.enabled = true;
        rb2D.AddTorque(80 * transform.localScale.x);
        yield return new WaitForSeconds(0.2f);
        circCol.enabled = false;
    }
}

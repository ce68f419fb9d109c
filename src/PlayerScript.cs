using UnityEngine;
using System.Collections;
/// <summary>
/// The player and the static references other scripts use to reach it, its dead body, and the death
/// buttons.
/// </summary>
public class PlayerScript : MonoBehaviour {
    public bool onTop;
    public bool onBottom;
    public Rigidbody2D rb2D;
    public SpriteRenderer sr;
    public bool onGround;
    public BoxCollider2D boxCol;
    public LayerMask mask;
    public GameObject dedPlayer;

    public static GameObject player;
    public static GameObject deadPlayer;

    public PlayerScript playerScrip;
    public static PlayerScript playerScript;
    public GameObject restartButton;
    public Animator anim;
    public AudioClip deathSound;
    public float clickTime;
    public bool tapped = false;
    public bool continued;
    public AudioClip contSound;
    public GameObject restartEffect;
    public GameObject continueButton;
    public GameObject menuButton;
    public GameObject analyticsObject;

    void Awake()
    {
        // Statics are set in Awake so that other scripts' Start and Update can use them.
        playerScript = playerScrip;
        player = gameObject;
        deadPlayer = dedPlayer;
        restartButton.SetActive(false);
        continueButton.SetActive(false);
        continued = false;
        restartEffect.SetActive(false);
        Stop();
    }
	
	// Update is called once per frame
	void Update () {
        if (analyticsObject == null)
            analyticsObject = GameObject.Find("AnalyticsObject").gameObject;
        // Gravity follows the world: scale y of 1 pulls down, -1 pulls up toward the centre line.
        rb2D.gravityScale = transform.localScale.y;
        if (rb2D.velocity.x != 0)
            anim.SetBool("Running", true);
        else
            anim.SetBool("Running", false);
        // Zero velocity counts as facing left, so a stopped player always turns to face left.
        if(rb2D.velocity.x > 0)
        {
            int temp = 1;
            Vector3 temp2 = transform.localScale;
            temp2.x = temp;
            transform.localScale = temp2;
        }
        else
        {
            int temp = -1;
            Vector3 temp2 = transform.localScale;
            temp2.x = temp;
            transform.localScale = temp2;
        }

        // The upper world draws the player black and the lower world draws it white.
        if (transform.localScale.y == 1)
        {
            sr.color = Color.black;
            onTop = true;
            onBottom = false;
        }
        else
        {
            sr.color = Color.white;
            onTop = false;
            onBottom = true;
        }

	}
    void FixedUpdate()
    {
        // Grounded means no vertical speed and touching the mask layers; it is checked in
        // FixedUpdate so it keeps pace with physics.
        if(rb2D.velocity.y == 0 && boxCol.IsTouchingLayers(mask))
        {
            onGround = true;
        }
        else
        {
            onGround = false;
        }
    }
    public void MoveLeft()
    {
        int temp = -1;
        Vector3 temp2 = transform.localScale;
        temp2.x = temp;
        transform.localScale = temp2;
        int temp9 = -5;
        Vector2 temp4 = rb2D.velocity;
        temp4.x = temp9;
        rb2D.velocity = temp4;
    }

    public void Stop()
    {
        int temp8 = 0;
        Vector2 temp3 = rb2D.velocity;
        temp3.x = temp8;
        rb2D.velocity = temp3;
    }
    public void MoveRight()
    {
        int temp = 1;
        Vector3 temp2 = transform.localScale;
        temp2.x = temp;
        transform.localScale = temp2;
        int temp9 = 5;
        Vector2 temp4 = rb2D.velocity;
        temp4.x = temp9;
        rb2D.velocity = temp4;
    }

    public void Jump()
    {
        if(onGround == true)
        {
            // Scale y sets the direction, so the jump is up in the upper world and down in the
            // lower one.
            float velY = 4.5f * player.transform.localScale.y;
            Vector2 temp = rb2D.velocity;
            temp.y = velY;
            rb2D.velocity = temp;
        }
    }
    /// <summary>
    /// Only jumps while in the upper world; JumpBottom is its lower-world counterpart.
    /// </summary>
    public void JumpTop()
    {
        if(onGround == true)
        {
            if(transform.localScale.y == 1)
            {
                float velY = 4.5f * player.transform.localScale.y;
                Vector2 temp = rb2D.velocity;
                temp.y = velY;
                rb2D.velocity = temp;
            }
        }
    }

    public void JumpBottom()
    {
        if (onGround == true)
        {
            if (transform.localScale.y == -1)
            {
                float velY = 4.5f * player.transform.localScale.y;
                Vector2 temp = rb2D.velocity;
                temp.y = velY;
                rb2D.velocity = temp;
            }
        }
    }
    /// <summary>
    /// Switches are ignored in mid-air.
    /// </summary>
    public void SwitchTop()
    {
        if (onGround == true)
        {
            int temp = 1;
            Vector3 temp2 = transform.localScale;
            temp2.y = temp;
            transform.localScale = temp2;
        }
    }
    public void SwitchBottom()
    {
        if (onGround == true)
        {
            int temp = -1;
            Vector3 temp2 = transform.localScale;
            temp2.y = temp;
            transform.localScale = temp2;
        }
    }

    /// <summary>
    /// Saves the death count and play time first, then shows the buttons after 1.5 s so the death
    /// can play out.
    /// </summary>
    public IEnumerator Death()
    {
        PlayerPrefs.SetInt("timesDied", PlayerPrefs.GetInt("timesDied") + 1);
        PlayerPrefs.SetFloat("totalPlayTime", GameControllerScript.totalPlayTime);
        // Volume is the SFX pref read as an int, so it is either 0 or full.
        AudioSource.PlayClipAtPoint(deathSound, transform.position, PlayerPrefs.GetInt("SFX"));
        yield return new WaitForSeconds(1.5f);
        restartButton.SetActive(true);
        continueButton.SetActive(true);
        menuButton.SetActive(true);
    }

   

    void OnCollisionEnter2D(Collision2D col)
    {
        // Wraps around: touching the left wall teleports the player to x = 7 and keeps it moving
        // left.
        if(col.gameObject.tag == "LeftWall")
        {
            int temp = 7;
            Vector3 temp2 = transform.position;
            temp2.x = temp;
            transform.position = temp2;
            int temp10 = -5;
            Vector2 temp11 = rb2D.velocity;
            temp11.x = temp10;
            rb2D.velocity = temp11;
        }
        // The right wall sends the player to x = -7 and keeps it moving right.
        if(col.gameObject.tag == "RightWall")
        {
            int temp = -7;
            Vector3 temp2 = transform.position;
            temp2.x = temp;
            transform.position = temp2;
            int temp10 = 5;
            Vector2 temp11 = rb2D.velocity;
            temp11.x = temp10;
            rb2D.velocity = temp11;
        }
    }
}

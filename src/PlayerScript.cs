/*
 * Holds the player's state and movement on a two-sided level, where scale.y 1 is the upper half
 * and -1 is the lower, upside-down half. Awake publishes the player through static fields and
 * hides the restart and continue buttons. Update ties gravity, facing, colour and the run
 * animation to velocity and scale, and FixedUpdate sets onGround. Public move, jump and switch
 * methods change velocity or scale on request, and Death records stats and then shows the
 * end-of-run buttons.
 */
using UnityEngine;
using System.Collections;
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
        // Static copies let other scripts reach this player, its dead body object and this
        // component; PlatformScript and SawbladeScript read them.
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
        // Resolved by name whenever the field is empty.
        if (analyticsObject == null)
            analyticsObject = GameObject.Find("AnalyticsObject").gameObject;
        // Gravity follows scale.y, so at -1 the player falls upward onto the lower half's floor.
        rb2D.gravityScale = transform.localScale.y;
        if (rb2D.velocity.x != 0)
            anim.SetBool("Running", true);
        else
            anim.SetBool("Running", false);
        // Facing follows velocity, and zero speed counts as left, so a stopped player turns to
        // face left.
        if(rb2D.velocity.x > 0)
        {
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }
        else
        {
            Vector3 scale = transform.localScale;
            scale.x = -1;
            transform.localScale = scale;
        }

        // Any scale.y other than exactly 1 counts as the lower half, drawn white; the upper half
        // is drawn black.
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
        // Grounded needs vertical speed of exactly 0 while the box collider touches a layer in
        // mask, so any vertical motion clears onGround.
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
        Vector3 scale = transform.localScale;
        scale.x = -1;
        transform.localScale = scale;
        Vector2 velocity = rb2D.velocity;
        velocity.x = -5;
        rb2D.velocity = velocity;
    }

    public void Stop()
    {
        Vector2 velocity = rb2D.velocity;
        velocity.x = 0;
        rb2D.velocity = velocity;
    }
    public void MoveRight()
    {
        Vector3 scale = transform.localScale;
        scale.x = 1;
        transform.localScale = scale;
        Vector2 velocity = rb2D.velocity;
        velocity.x = 5;
        rb2D.velocity = velocity;
    }

    /// <summary>
    /// Jump speed is 4.5 along the current up direction, 4.5 on top and -4.5 below; off the ground
    /// nothing happens.
    /// </summary>
    public void Jump()
    {
        if(onGround == true)
        {
            float velY = 4.5f * player.transform.localScale.y;
            Vector2 temp = rb2D.velocity;
            temp.y = velY;
            rb2D.velocity = temp;
        }
    }
    /// <summary>
    /// Jumps only if grounded and already on the upper half; JumpBottom mirrors this for scale.y
    /// -1.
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
    /// Flips to the upper half only when grounded; the next Update then changes gravity to match.
    /// </summary>
    public void SwitchTop()
    {
        if (onGround == true)
        {
            Vector3 scale = transform.localScale;
            scale.y = 1;
            transform.localScale = scale;
        }
    }
    public void SwitchBottom()
    {
        if (onGround == true)
        {
            Vector3 scale = transform.localScale;
            scale.y = -1;
            transform.localScale = scale;
        }
    }

    /// <summary>
    /// Runs as a coroutine. It bumps the saved death count and play time at once and plays the
    /// death sound. After 1.5 seconds it shows the restart, continue and menu buttons.
    /// </summary>
    public IEnumerator Death()
    {
        PlayerPrefs.SetInt("timesDied", PlayerPrefs.GetInt("timesDied") + 1);
        PlayerPrefs.SetFloat("totalPlayTime", GameControllerScript.totalPlayTime);
        AudioSource.PlayClipAtPoint(deathSound, transform.position, PlayerPrefs.GetInt("SFX"));
        yield return new WaitForSeconds(1.5f);
        restartButton.SetActive(true);
        continueButton.SetActive(true);
        menuButton.SetActive(true);
    }

   

    /// <summary>
    /// Screen wrap: the left wall moves the player to x = 7, still running left at 5, and the right
    /// wall moves it to x = -7, running right.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "LeftWall")
        {
            Vector3 position = transform.position;
            position.x = 7;
            transform.position = position;
            Vector2 velocity = rb2D.velocity;
            velocity.x = -5;
            rb2D.velocity = velocity;
        }
        if(col.gameObject.tag == "RightWall")
        {
            Vector3 position = transform.position;
            position.x = -7;
            transform.position = position;
            Vector2 velocity = rb2D.velocity;
            velocity.x = 5;
            rb2D.velocity = velocity;
        }
    }
}

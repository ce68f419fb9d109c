/*
 * Moves the player toward a held mouse button or touch. Each frame the pointer is cast into the 2D
 * world and the player runs toward the hit point's x. On the ground, the player may also flip to
 * the upper or lower half, or jump toward the point. Releasing the button stops horizontal motion,
 * and a quarter-second tap timer is kept in tapped and clickTime.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {

    public PlayerScript playerScript;
    public GameObject player;
    public Rigidbody2D playerRB2D;
    public float clickTime;
    public bool tapped;

	// Update is called once per frame
	void Update () {
        RaycastHit2D ray = new RaycastHit2D();
        if (Input.GetMouseButton(0))
        {
            Vector2 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction raycast returns the collider under the pointer, so only pointing at
            // a collider counts; with no button held, ray stays default and tests false.
            ray = Physics2D.Raycast(worldPos, Vector2.zero);
        }

        if (ray)
        {
            if(ray.point.x > player.transform.position.x)
            {
                Vector2 temp = playerRB2D.velocity;
                temp.x = 5;
                playerRB2D.velocity = temp;

                Vector3 scale = player.transform.localScale;
                scale.x = 1;
                player.transform.localScale = scale;
            }
            else if(ray.point.x < player.transform.position.x)
            {
                
                Vector2 temp = playerRB2D.velocity;
                temp.x = -5;
                playerRB2D.velocity = temp;

                Vector3 scale = player.transform.localScale;
                scale.x = -1;
                player.transform.localScale = scale;
            }
            if(playerScript.onGround == true)
            {
                // Flipping is allowed only near the centre line, with player y within 0.1 of 0:
                // pointing above 0 sets scale.y to 1, and pointing below 0 sets it to -1.
                if (ray.point.y > 0 && player.transform.position.y < 0.1f && player.transform.position.y > -0.1f)
                {
                    Vector3 scale = player.transform.localScale;
                    scale.y = 1;
                    player.transform.localScale = scale;
                }
                if (ray.point.y < 0 && player.transform.position.y > -0.1f && player.transform.position.y < 0.1f && player.transform.position.y > -0.1f)
                {
                    Vector3 scale = player.transform.localScale;
                    scale.y = -1;
                    player.transform.localScale = scale;
                }

                // Multiplying by scale.y measures height along the player's own up direction.
                // Example: scale.y 1, player y 0 and pointer y 3 give |3 - 0| = 3 > 2.7, so the
                // player jumps.
                if (Mathf.Abs((ray.point.y * player.transform.localScale.y) - player.transform.position.y * player.transform.localScale.y) > 2.7f)
                {
                    if (playerScript.onGround == true)
                    {
                        Jump();
                    }
                }
            }
        }

        else
        {

            Vector2 temp = playerRB2D.velocity;
            temp.x = 0;
            playerRB2D.velocity = temp;

        }
        // Stops the player within 0.2 of the target x so it does not keep running past it; with no
        // hit, ray.point is the default origin.
        if(Mathf.Abs(player.transform.position.x - ray.point.x) < 0.2f)
        {
            Vector2 temp = playerRB2D.velocity;
            temp.x = 0;
            playerRB2D.velocity = temp;
        }

        if (tapped == true)
        {
            clickTime -= Time.deltaTime;
        }
        // clickTime counts down only while tapped. At 0 or below it resets to 0.25 and clears
        // tapped, which gives a quarter-second tap window.
        if (!(clickTime > 0))
        {
            clickTime = 0.25f;
            tapped = false;
        }
	}

    void OnMouseDown()
    {
        if(!tapped)
            tapped = true;
    }

    public void Jump()
    {
        clickTime = 0.25f;
        // Upward speed follows the gravity side: 4.5 on top and -4.5 when scale.y is -1. Update
        // checks onGround before calling this.
        float velY = 4.5f * player.transform.localScale.y;
        Vector2 temp = playerRB2D.velocity;
        temp.y = velY;
        playerRB2D.velocity = temp;
    }
}

/*
 * Makes one-way platforms by switching the collider between solid and trigger each frame, based on
 * the player's height. A top platform is solid only while the player is at or above it, and a
 * bottom one only while the player is at or below it. If both flags are set, the bottom check runs
 * last and wins.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour {

    public BoxCollider2D col;
    public bool top;
    public bool bottom;

	// Update is called once per frame
	void Update () {
	    if(top)
        {
            if(PlayerScript.player.transform.position.y >= transform.position.y)
            {
                col.isTrigger = false;
            }
            else
            {
                col.isTrigger = true;
            }
        }

        if (bottom)
        {
            if (PlayerScript.player.transform.position.y <= transform.position.y)
            {
                col.isTrigger = false;
            }
            else
            {
                col.isTrigger = true;
            }
        }
	}
}

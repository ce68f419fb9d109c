/*
 * Spins the ball when it is enabled and snaps it to y=-4 (white) or y=4 (black), depending on
 * which side of zero it is on. When it touches the player, it starts the death sequence, sends
 * analytics messages and swaps the live player for the dead one.
 */
using System;
using UnityEngine;

[Serializable]
public class WreckingBallScript : MonoBehaviour
{
    public Rigidbody2D rb2D;
    public SpriteRenderer sr;
    public int speed;

    public WreckingBallScript()
    {
        speed = 80;
    }

    public virtual void OnEnable()
    {
        // The torque sign follows localScale.x, so a mirrored ball spins the other way.
        rb2D.AddTorque(speed * transform.localScale.x);

        var angles = transform.eulerAngles;
        angles.z = 180;
        transform.eulerAngles = angles;
    }

    public virtual void Update()
    {
        // For example, y=-0.3 snaps to -4. At exactly y=0, neither branch runs and the ball stays
        // there.
        if (!(transform.position.y >= 0))
        {
            sr.color = Color.white;
            var position = transform.position;
            position.y = -4;
            transform.position = position;
        }

        if (!(transform.position.y <= 0))
        {
            sr.color = Color.black;
            var position = transform.position;
            position.y = 4;
            transform.position = position;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            StartCoroutine(PlayerScript.playerScript.Death());
            // The analytics fields are set before RecordDeath is sent.
            PlayerScript.playerScript.analyticsObject.SendMessage("setKilledBy", gameObject.name);
            PlayerScript.playerScript.analyticsObject.SendMessage("setLevel", GameControllerScript.gameControllerScript.currentLevel);
            PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot", GameControllerScript.gameControllerScript.random);
            PlayerScript.playerScript.analyticsObject.SendMessage("RecordDeath");
            PlayerScript.player.SetActive(false);
            PlayerScript.deadPlayer.SetActive(true);
        }
    }

    public virtual void Main()
    {
    }
}

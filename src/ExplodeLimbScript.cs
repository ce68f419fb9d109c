/*
 * When enabled, flings this limb piece from the player's position with random spin and speed. Each
 * frame after that, it tints the piece and sets the gravity of both the body and the particles by
 * which side of y = 0 it is on.
 */
using UnityEngine;

[System.Serializable]
public class ExplodeLimbScript : MonoBehaviour
{
 	public Rigidbody2D rb2D;
 	public bool ran;
 	public SpriteRenderer sr;
 	public Transform player;
 	public ParticleSystem pr;
 	public Vector3 pos;
 	public virtual void  OnEnable (){
 		transform.position = PlayerScript.player.transform.position;
 		// The parent goes to the player Transform field and takes its y scale, so the pieces start
 		// on the player's side of the floor.
 		transform.parent.transform.position = player.position;
 		
		Vector3 parentScale = transform.parent.transform.localScale;
		parentScale.y = player.localScale.y;
		transform.parent.transform.localScale = parentScale;
		
 		rb2D.AddTorque(200 * Random.Range(0.0f,1.1f));
 		Vector2 velocity = rb2D.velocity;
 		// Integer Random.Range gives each velocity component a whole value from -3 to 3.
 		velocity.x = Random.Range(-3,4);
 		rb2D.velocity = velocity;
 		velocity = rb2D.velocity;
 		velocity.y = Random.Range(-3,4);
 		rb2D.velocity = velocity;
 	}
 	
 	public virtual void  Update (){
 		if(transform.position.y < 0){
 			sr.color = Color.white;
 			rb2D.gravityScale = -1;
 			pr.gravityModifier = -1;
 		}
 		if(transform.position.y > 0){
 			sr.color = Color.black;
 			rb2D.gravityScale = 1;
 			pr.gravityModifier = 1;
 		}
 	}
 }

/*
 * Plays a scripted cutscene each time the object is enabled. It silences the music, parks the
 * player off-screen as kinematic, then chains coroutines that show dialogue objects, move the
 * character by setting Rigidbody2D velocity and snapping its position, flip it below the floor and
 * back, open the cage to release the player, and finally deactivate the object. Each coroutine
 * starts the next only at its own end, so the order is fixed: Dialogue, RunLeft, Dialogue2,
 * JumpUp, PhaseDown, GrabBottomKey, PhaseUp, OpenCage, JumpToDoor. Update and OnCollisionEnter2D
 * run alongside, driving the running animation and wrapping the character between walls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Chick_Script : MonoBehaviour {
		public Animator anim;
		public Rigidbody2D rb2D;
		/// <summary>
		/// ready gates the one-time step in Update so the collider is enabled and the horizontal
		/// speed zeroed on one frame only.
		/// </summary>
		public bool ready, activated;
		public BoxCollider2D col;
		/// <summary>
		/// The coroutines use indices 0 to 5, so this array needs at least six elements.
		/// </summary>
		public GameObject[] dialogue;
		public SpriteRenderer sr;
		public GameObject cage;
		public AudioClip sound, phaseSound;
		public GameObject effect;
		public GameObject scoreTxt;
		
	/// <summary>
	/// Resets flags, scale and colour here, so re-enabling the object replays the whole sequence
	/// from the start.
	/// </summary>
	void  OnEnable (){
		// GameObject.Find returns null when no object is named "Music", and the GetComponent call
		// would then throw.
		GameObject.Find("Music").GetComponent<AudioSource>().enabled = false;
		scoreTxt.SetActive(false);
		PlayerScript.playerScript.rb2D.isKinematic = true;
		PlayerScript.player.transform.position = new Vector3(-10, -10, 0);
		
		sr.color = Color.black;
		
		for (int i=0;i<dialogue.Length;i++)
			dialogue[i].SetActive(false);
		
		// A negative x scale mirrors the sprite horizontally while keeping its current y and z
		// scale.
		transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		ready = false;
		activated = false;
		
		StartCoroutine(Dialogue());
	}
	
	void  Update (){
		// Runs once, on the first frame the character is left of x = 5.
		if (transform.position.x < 5 && !ready)
		{
			col.enabled = true;
			rb2D.velocity = new Vector2(0, rb2D.velocity.y);
			ready = true;

			if (!activated)
				activated = true;
		}
		
		// Exact comparison, so any nonzero horizontal speed, in either direction, counts as
		// running.
		if (rb2D.velocity.x != 0)
			anim.SetBool("running", true);
		
		else
			anim.SetBool("running", false);
	}
	
	/// <summary>
	/// The waits add up before the run starts: 1 + 4 + 2 + 5 + 1 = 13 s, then 3 + 3 = 6 s more
	/// before RunLeft.
	/// </summary>
	IEnumerator Dialogue (){
		yield return new WaitForSeconds(1);
		dialogue[0].SetActive(true);
		yield return new WaitForSeconds(4);
		
		dialogue[0].SetActive(false);
		yield return new WaitForSeconds(2);
		
		dialogue[1].SetActive(true);
		yield return new WaitForSeconds(5);
		
		dialogue[1].SetActive(false);
		yield return new WaitForSeconds(1);
		rb2D.velocity = new Vector2(-3, rb2D.velocity.y);

		yield return new WaitForSeconds(3);
		dialogue[2].SetActive(true);
		yield return new WaitForSeconds(3);
		
		dialogue[2].SetActive(false);
		StartCoroutine(RunLeft());
	}
	
	IEnumerator RunLeft (){
		// At -3 units per second for 1.7 s this covers about 5.1 units, unless a wall collision
		// changes the speed.
		rb2D.velocity = new Vector2(-3, rb2D.velocity.y);
		yield return new WaitForSeconds(1.7f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		StartCoroutine(Dialogue2());
	}
	
	IEnumerator Dialogue2 (){
		yield return new WaitForSeconds(1);
		dialogue[3].SetActive(true);
		yield return new WaitForSeconds(4);
		
		dialogue[3].SetActive(false);
		yield return new WaitForSeconds(1.3f);
		
		dialogue[4].SetActive(true);
		yield return new WaitForSeconds(4);
		
		dialogue[4].SetActive(false);
		yield return new WaitForSeconds(1.5f);
		
		dialogue[5].SetActive(true);
		yield return new WaitForSeconds(4);
		
		dialogue[5].SetActive(false);
		StartCoroutine(JumpUp());
	}
	
	/// <summary>
	/// Each hop sets x speed, then y speed 4; the second assignment reads back the first, so both
	/// components survive. After 0.55 s the x position is snapped to -1.57, -2.53 and -3.52 in
	/// turn, so landings don't depend on drift.
	/// </summary>
	IEnumerator JumpUp (){
		rb2D.gravityScale = 1;
		
		rb2D.velocity = new Vector2(-1.75f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-1.57f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-2.53f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-3.52f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.65f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		
		// The second effect appears at x = -4.62, the spot PhaseDown moves the character to.
		Instantiate(effect, new Vector3(transform.position.x, transform.position.y + 0.5f, 0), Quaternion.identity);
		yield return new WaitForSeconds(0.4f);
		
		Instantiate(effect, new Vector3(-4.62f, -2.8f, 0), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(PhaseDown());
	}
	
	IEnumerator PhaseDown (){
		// PlayerPrefs.GetInt returns 0 when "SFX" is unset, which plays the clip silently.
		AudioSource.PlayClipAtPoint(phaseSound, transform.position, PlayerPrefs.GetInt("SFX"));
		// A y scale of -1 and a gravity scale of -1 together turn the character upside down and
		// pull it upward; white marks this state.
		transform.localScale = new Vector3(transform.localScale.x, -1, transform.localScale.z);
		rb2D.gravityScale = -1;
		sr.color = Color.white;
	
		transform.position = new Vector3(-4.62f, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, -2.1f, transform.position.z);
		yield return new WaitForSeconds(1);
		
		StartCoroutine(GrabBottomKey());
	}
	
	IEnumerator GrabBottomKey (){
		rb2D.velocity = new Vector2(-3, rb2D.velocity.y);
		yield return new WaitForSeconds(2);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		yield return new WaitForSeconds(1);
		
		Instantiate(effect, new Vector3(transform.position.x, transform.position.y - 0.5f, 0), Quaternion.identity);
		yield return new WaitForSeconds(0.4f);
		
		Instantiate(effect, new Vector3((transform.position.x - 0.2f), 2.9f, 0), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(PhaseUp());
	}
	
	IEnumerator PhaseUp (){
		AudioSource.PlayClipAtPoint(phaseSound, transform.position, PlayerPrefs.GetInt("SFX"));
	
		// Reverses PhaseDown: upright scale, normal gravity and black colour, placed at (3.29,
		// 2.5).
		transform.position = new Vector3(3.29f, transform.position.y, transform.position.z);
		transform.localScale = new Vector3(transform.localScale.x, 1, transform.localScale.z);
		rb2D.gravityScale = 1;
		sr.color = Color.black;
		
		transform.position = new Vector3(transform.position.x, 2.5f, transform.position.z);
		yield return new WaitForSeconds(1);
		
		StartCoroutine(OpenCage());
	}
	
	IEnumerator OpenCage (){
		cage.SetActive(false);
		
		// Gives the player back its physics at (5, 2.2) once the cage is hidden.
		PlayerScript.player.transform.position = new Vector3(5, 2.2f, 0);
		PlayerScript.playerScript.rb2D.isKinematic = false;
		
		yield return new WaitForSeconds(1.5f);
		
		rb2D.velocity = new Vector2(-3, rb2D.velocity.y);
		yield return new WaitForSeconds(1);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		gameObject.tag = "Untagged";
		
		StartCoroutine(JumpToDoor());
	}
	
	/// <summary>
	/// Repeats JumpUp's three snapped hops, then adds two unsnapped hops, the last lasting 0.68 s.
	/// </summary>
	IEnumerator JumpToDoor (){
		rb2D.velocity = new Vector2(-2, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-1.57f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-2.53f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		transform.position = new Vector3(-3.52f, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.55f);
		
		rb2D.velocity = new Vector2(0, rb2D.velocity.y);
		yield return new WaitForSeconds(0.1f);
		
		rb2D.velocity = new Vector2(-1.5f, rb2D.velocity.y);
		rb2D.velocity = new Vector2(rb2D.velocity.x, 4);
		yield return new WaitForSeconds(0.68f);
		
		AudioSource.PlayClipAtPoint(sound, transform.position, PlayerPrefs.GetInt("SFX"));
		transform.position = new Vector3(-10, -10, 0);
		// Deactivating the object also stops its coroutines; the next OnEnable starts over.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Wraps the character across the stage: a left-wall hit moves it to x = 7 heading left at 3,
	/// and a right-wall hit moves it to x = -7 heading right. Either case overrides any speed a
	/// coroutine set. The parameter col hides the collider field of the same name.
	/// </summary>
	void  OnCollisionEnter2D ( Collision2D col  ){
		if (col.gameObject.tag == "LeftWall")
		{
			transform.position = new Vector3(7, transform.position.y, transform.position.z);
			rb2D.velocity = new Vector2(-3, rb2D.velocity.y);
		}
		
		if (col.gameObject.tag == "RightWall")
		{
			transform.position = new Vector3(-7, transform.position.y, transform.position.z);
			rb2D.velocity = new Vector2(3, rb2D.velocity.y);
		}
	}
}

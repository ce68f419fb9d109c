/*
 * Runs a randomly placed door for random-mode levels. Each frame it unlocks the door once the
 * controller counts two keys, and it syncs the sprite, collider and sparkles to that state. When
 * the grounded player touches the unlocked door, it moves up one level and respawns both keys. It
 * then clears spawned saws, moves itself and turns on a random set of hazards whose summed
 * threshNum reaches a budget that grows with the level. hazards and hazardScripts are parallel
 * lists that Shuffle keeps index-aligned.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DoorScript : MonoBehaviour
{
	public bool unlocked;
	public SpriteRenderer sr;
	public Sprite[] doorSprites;
	public BoxCollider2D col;
	public GameObject key1;
	public GameObject key2;
	public int ran;
	public GameObject sparkles;
	public ParticleSystem sparkleSys;
	public GameObject[] hazards;
	/// <summary>
	/// Entry i is the ThreshScript of hazards[i], so any reordering of hazards must be mirrored
	/// here.
	/// </summary>
	public List<ThreshScript> hazardScripts = new List<ThreshScript>();
	public AudioClip sound;
	public GameObject spawnedSaws;
	public float threshold;
	public float maxThresh;
	
	public virtual void  Start (){
		int i;
		Vector3 position = transform.position;
		position.x = Random.Range(-6.701f,6.701f);
		transform.position = position;
		position = transform.position;
		// Integer Random.Range excludes its max, so y is -1, 0 or 1, and LateUpdate then
		// overwrites it.
		position.y = Random.Range(-1,2);
		transform.position = position;
		for(i= 0; i<hazards.Length; i++)
			hazardScripts.Add(hazards[i].GetComponent(typeof(ThreshScript))as ThreshScript);
			
		Shuffle();
	}
	
	public virtual void  Update (){
		// The hazard budget is the level plus five, so level 3 allows a summed threshNum of 8.
		maxThresh = GameControllerScript.gameControllerScript.currentLevel + 5;
		if(GameControllerScript.gameControllerScript.keysNeeded == 2)
			unlocked = true;
		else unlocked = false;
		
		if(unlocked) sr.sprite = doorSprites[1];
		else sr.sprite = doorSprites[0];
		
		col.enabled = unlocked;
		
		Vector3 angles;
		// The y scale is set to exactly 1 or -1 by ChangeColorScript-style flipping, and any other
		// value leaves the sparkles as they were.
		if(transform.localScale.y == -1){
			sparkleSys.startColor = Color.white;
			angles = sparkles.transform.eulerAngles;
			angles.z = 180;
			sparkles.transform.eulerAngles = angles;
		}
		if(transform.localScale.y == 1){
			sparkleSys.startColor = Color.black;
			angles = sparkles.transform.eulerAngles;
			angles.z = 0;
			sparkles.transform.eulerAngles = angles;
		}
		
		sparkles.SetActive(unlocked);

	}
	
	public virtual void  LateUpdate (){
		Vector3 position = transform.position;
		// Pins the door just off the floor line on its own side: 0.01 when upright and -0.01 when
		// flipped.
		position.y = transform.localScale.y*0.01f;
		transform.position = position;
	}
	
	public virtual void  OnTriggerStay2D ( Collider2D col ){
		if(col.gameObject.tag == "Player" && PlayerScript.playerScript.onGround){
			threshold = 0;
			// The SFX preference, read as an integer, is passed as the volume.
			AudioSource.PlayClipAtPoint(sound,transform.position,PlayerPrefs.GetInt("SFX"));			
			spawnedSaws.BroadcastMessage("KillMe",SendMessageOptions.DontRequireReceiver);
			GameControllerScript.gameControllerScript.currentLevel +=1;
			GameControllerScript.gameControllerScript.keysNeeded = 0;
			Vector3 position = transform.position;
			position.x = Random.Range(-6.701f,6.701f);
			transform.position = position;
			position = transform.position;
			position.y = Random.Range(-1,2);
			transform.position = position;
			key1.SetActive(true);
			key2.SetActive(true);
			int i;
			for(i= 0; i<hazards.Length; i++){
				hazards[i].SetActive(false);
			}
			
			// Each pass gives every hazard a 1 in 4 chance (ran of 0 to 3 equal to 0) to turn on
			// and add its threshNum, repeating until the sum reaches maxThresh. The last hazard
			// added may push the total past the cap.
			while(threshold < maxThresh){
				for(int x = 0; x<hazards.Length; x++){
					ran = Random.Range(0,4);
					
					if(ran == 0 && threshold < maxThresh){
						hazards[x].SetActive(true);
						threshold += hazardScripts[x].threshNum;
					}
				}
			}
			Shuffle();
			
			// The player restarts upright at the origin for the new level.
			Vector3 playerScale = PlayerScript.player.transform.localScale;
			playerScale.y = 1;
			PlayerScript.player.transform.localScale = playerScale;
			Vector3 playerPosition = PlayerScript.player.transform.position;
			playerPosition.y = 0;
			PlayerScript.player.transform.position = playerPosition;
			playerPosition = PlayerScript.player.transform.position;
			playerPosition.x = 0;
			PlayerScript.player.transform.position = playerPosition;
		}
	}
	
	/// <summary>
	/// Fisher–Yates shuffle: slot i swaps with a random slot from i to the end. hazardScripts[i] is
	/// re-read at every step, so every index ends aligned with the shuffled hazards.
	/// </summary>
	public virtual void  Shuffle (){
		for (var i = 0; i < hazards.Length; i++) {
			var tmp = hazards[i];
			var r = Random.Range(i, hazards.Length);
			hazards[i] = hazards[r];
			hazards[r] = tmp;
			
			hazardScripts[i] = hazards[i].GetComponent(typeof(ThreshScript))as ThreshScript;
		}
	}
}

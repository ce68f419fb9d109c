/*
 * Drives the door for the preset level sequence, with the same key-based unlock display as the
 * random door. When the grounded player touches the door on a level other than 51, it plays a
 * sound, clears spawned saws and checks milestone achievements. It then bumps the level, resets
 * keys, stops vertical motion, recenters the player upright and asks LevelProgressionScript to
 * change the level. On level 51 it loads scene 3 instead.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DoorScript_Progression : MonoBehaviour
{
	public bool unlocked;
	public SpriteRenderer sr;
	public Sprite[] doorSprites;
	public BoxCollider2D col;
	public GameObject sparkles;
	public ParticleSystem sparkleSys;
	public AudioClip sound;
	public GameObject spawnedSaws;
	
	public virtual void  Update (){
		if(GameControllerScript.gameControllerScript.keysNeeded == 2)
			unlocked = true;
		else unlocked = false;
		
		if(unlocked) sr.sprite = doorSprites[1];
		else sr.sprite = doorSprites[0];
		
		col.enabled = unlocked;
		
		Vector3 angles;
		// The sparkles are white and turned 180 degrees when the door is flipped, and black and
		// upright when its y scale is 1.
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
	public virtual void  OnTriggerStay2D ( Collider2D col ){
		if(col.gameObject.tag == "Player" && PlayerScript.playerScript.onGround){
			if(GameControllerScript.gameControllerScript.currentLevel != 51){
				AudioSource.PlayClipAtPoint(sound,transform.position,PlayerPrefs.GetInt("SFX"));			
				spawnedSaws.BroadcastMessage("KillMe",SendMessageOptions.DontRequireReceiver);
				// This runs before the increment, so it sees the level just finished: leaving
				// level 50 grants achievement 5.
				Achievements();
				GameControllerScript.gameControllerScript.currentLevel +=1;
				
				GameControllerScript.gameControllerScript.keysNeeded = 0;

				// Zeroing the vertical velocity keeps the player from carrying a fall into the
				// next level.
				Vector2 velocity = PlayerScript.playerScript.rb2D.velocity;
				velocity.y = 0;
				PlayerScript.playerScript.rb2D.velocity = velocity;

				Vector3 playerScale = PlayerScript.player.transform.localScale;
				playerScale.y = 1;
				PlayerScript.player.transform.localScale = playerScale;
				Vector3 playerPosition = PlayerScript.player.transform.position;
				playerPosition.y = 0;
				PlayerScript.player.transform.position = playerPosition;
				playerPosition = PlayerScript.player.transform.position;
				playerPosition.x = 0;
				PlayerScript.player.transform.position = playerPosition;
				GameObject.Find("CNJoystick.Y").SendMessage("setUsableFalse");
				LevelProgressionScript.levelProgressionScript.ChangeLevel();
				}
			else
				Application.LoadLevel(3);
		}
	}
	
	/// <summary>
	/// Levels 10, 20, 30, 40 and 50 map to achievement ids 1 to 5, and level 50 also saves
	/// normalCompleted as 1.
	/// </summary>
	public virtual void  Achievements (){
		if(GameControllerScript.gameControllerScript.currentLevel == 10)
			LeaderBoardButton.leaderBoardButton.Achievements(1);

		if(GameControllerScript.gameControllerScript.currentLevel == 20)
			LeaderBoardButton.leaderBoardButton.Achievements(2);

		if(GameControllerScript.gameControllerScript.currentLevel == 30)
			LeaderBoardButton.leaderBoardButton.Achievements(3);

		if(GameControllerScript.gameControllerScript.currentLevel == 40)
			LeaderBoardButton.leaderBoardButton.Achievements(4);

		if(GameControllerScript.gameControllerScript.currentLevel == 50){
			LeaderBoardButton.leaderBoardButton.Achievements(5);
			PlayerPrefs.SetInt("normalCompleted",1);
		}
	}

}

/*
 * Acts as the shared controller for a run. It tracks the current level and collected keys, shows
 * the level and best score, and saves a new best under the random or preset PlayerPrefs key.
 * Continues are stored in numContinues, which Update re-reads every frame, and each method here
 * that changes the count writes it back at once. Continue revives the dead player in timed steps.
 * The other public methods are UI handlers that grant continues or forward purchase, login and ad
 * requests by message to objects found by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class GameControllerScript : MonoBehaviour{
	
	/// <summary>
	/// Set in Awake, and doors, spawners and other scripts reach the controller through this field.
	/// </summary>
	public static GameControllerScript gameControllerScript;
	
	public int currentLevel;
	/// <summary>
	/// Doors unlock only when this equals 2, and they reset it to 0 on each level change.
	/// </summary>
	public int keysNeeded;
	
	public Camera cam;
	public Text txt;
	
	public GameObject hiScoreObj;
	public GameObject spawnedSaws;
	
	public GameObject wreckingBalls;
	
	public static int bestScoreRand;
	public static int bestScorePre;
	
	public bool hiScore;
	public bool random;
	public bool music;
	public bool sfx;
	
	public int continues;
	public Image contImage;
	public Sprite cont;
	public Sprite buyIAP;
	public Text numberOfContinuesText;
	
	public GameObject leaderboardButton;
	public bool beatNormalGame;
	
	public GameObject getMoreLives;
	
	public bool iapClickable;
	public Image livesGiven;
	public AudioClip sound;
	
	/// <summary>
	/// Loaded from PlayerPrefs in Start and increased by each frame's duration in Update.
	/// </summary>
	public static float totalPlayTime;
	
	public virtual void  Awake (){
		gameControllerScript = GetComponent(typeof(GameControllerScript)) as GameControllerScript;
	}
	
	public virtual void  Start (){
		// The scene named RandomGame selects random mode and, with it, the bestScoreRandom key.
		if(Application.loadedLevelName == "RandomGame")
			random = true;
		else
			random = false;
		currentLevel = 1;
		keysNeeded = 0;
		hiScore = false;
		iapClickable = true;
		totalPlayTime = PlayerPrefs.GetFloat("totalPlayTime");
	}
	
	public virtual void  Update (){
		if (leaderboardButton == null)
			leaderboardButton = GameObject.Find("Leaderboard Button").gameObject;
			
		// Re-reading each frame means a count saved to numContinues by any script is shown on the
		// next frame.
		continues = PlayerPrefs.GetInt("numContinues");
		
		if(continues==0)
			contImage.sprite = buyIAP;
		else
			contImage.sprite = cont;
		
		if(random){
			bestScoreRand = PlayerPrefs.GetInt("bestScoreRandom");
			txt.text = "Level: " + currentLevel + "      Best: " + bestScoreRand;
			
			// The check is strict: reaching level 7 with a best of 6 saves 7 and sets hiScore,
			// while only matching the best does not.
			if(currentLevel > bestScoreRand){
				PlayerPrefs.SetInt("bestScoreRandom",currentLevel);
				hiScore = true;
			}
		}
		else{
			bestScorePre = PlayerPrefs.GetInt("bestScorePreset");
			txt.text = "Level: " + currentLevel + "      Best: " + bestScorePre;
			
			if(currentLevel > bestScorePre){
				PlayerPrefs.SetInt("bestScorePreset",currentLevel);
				hiScore = true;
			}
		}
				
		if(continues > 0)
			numberOfContinuesText.text = "x" + continues;
		else		
			numberOfContinuesText.text = "";
		
		// The new-best banner shows only while the restart button is visible, and HighScore is
		// sent every frame in that state.
		if(PlayerScript.playerScript.restartButton.activeInHierarchy && hiScore == true){
			hiScoreObj.SetActive(true);
			leaderboardButton.SendMessage("HighScore");
		}
		else
			hiScoreObj.SetActive(false);
		
		// Found lazily by name in any scene with an index above 0, and LivesGiven needs it to be
		// set.
		if(livesGiven == null && Application.loadedLevel >0)
			livesGiven = GameObject.Find("Lives_Given").gameObject.GetComponent(typeof(Image)) as Image;
			
		totalPlayTime += Time.deltaTime;
	}
	
	public virtual void ContClick (){
		StartCoroutine(Continue());
	}
	
	/// <summary>
	/// With continues left, spends one, hides the death buttons, destroys spawned saws and pauses
	/// the wrecking balls in random mode. After 0.5 s it restores the player upright at the origin.
	/// After another 0.85 s it ends the restart effect and resumes the balls. With none left, it
	/// opens the get-more-lives panel.
	/// </summary>
	public virtual IEnumerator Continue (){
		if(gameControllerScript.continues > 0){
			if(!PlayerScript.playerScript.continued){
				// The flag stays set until the player is restored, so a repeated click during the
				// first wait spends nothing.
				PlayerScript.playerScript.continued = true;
				continues--;
				PlayerPrefs.SetInt("numContinues",continues);
				AudioSource.PlayClipAtPoint(PlayerScript.playerScript.contSound,PlayerScript.player.transform.position, PlayerPrefs.GetInt("SFX"));
				PlayerScript.playerScript.restartButton.SetActive(false);
				PlayerScript.playerScript.menuButton.SetActive(false);
				PlayerScript.playerScript.continueButton.SetActive(false);
				PlayerScript.playerScript.restartEffect.SetActive(true);
				
				foreach(Transform child in spawnedSaws.transform){
					Destroy(child.gameObject);
				}
				
				if(random)
					wreckingBalls.SetActive(false);
				
				yield return new WaitForSeconds(0.5f);
				
				Vector3 playerPosition = PlayerScript.player.transform.position;
				playerPosition.x = 0;
				PlayerScript.player.transform.position = playerPosition;
				playerPosition = PlayerScript.player.transform.position;
				playerPosition.y = 0;
				PlayerScript.player.transform.position = playerPosition;
				Vector3 playerScale = PlayerScript.player.transform.localScale;
				playerScale.y = 1;
				PlayerScript.player.transform.localScale = playerScale;
				PlayerScript.player.SetActive(true);
				PlayerScript.deadPlayer.SetActive(false);
				PlayerScript.playerScript.continued = false;
				
				yield return new WaitForSeconds(0.85f);
				
				PlayerScript.playerScript.restartEffect.SetActive(false);
			
				if(random)
					wreckingBalls.SetActive(true);
					
				// Since the best was already saved, the banner returns only if the level later
				// exceeds it again.
				hiScore = false;
			}
		}
		else{
			getMoreLives.SetActive(true);
		}
	}

	
	public virtual void CloseMenu (){
		getMoreLives.SetActive(false);
		GameObject.Find("IAP_Stuff").SendMessage("PleaseWaitOff");
	}
	
	public virtual void Purchase10 (){
		if(iapClickable)
			GameObject.Find("IAP_Stuff").SendMessage("Purchase10");
	}
	
	public virtual void Purchase25 (){
		if(iapClickable)
			GameObject.Find("IAP_Stuff").SendMessage("Purchase25");
	}
	

	/// <summary>
	/// The five-continue reward is granted once, guarded by GivenContinues, and every call reports
	/// the share to the analytics object.
	/// </summary>
	public virtual void Give5Continues (){
		if(PlayerPrefs.GetInt("GivenContinues") == 0){
		continues += 5;
		PlayerPrefs.SetInt("numContinues",continues);
		PlayerScript.playerScript.analyticsObject.SendMessage("setLevel",gameControllerScript.currentLevel);
		PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot",gameControllerScript.random);
		PlayerScript.playerScript.analyticsObject.SendMessage("FacebookShare");
		PlayerPrefs.SetInt("GivenContinues",1);
		StartCoroutine(LivesGiven());
			}
		else{	
			PlayerScript.playerScript.analyticsObject.SendMessage("setLevel",gameControllerScript.currentLevel);
			PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot",gameControllerScript.random);
			PlayerScript.playerScript.analyticsObject.SendMessage("FacebookShare");
		}
	}
	
	/// <summary>
	/// Adds 3 continues on every call with no cap, and counts each grant in timesWatchedVideo.
	/// </summary>
	public virtual void GiveVideoContinues (){
		continues += 3;
		PlayerPrefs.SetInt("numContinues",continues);
		PlayerPrefs.SetInt("timesWatchedVideo",PlayerPrefs.GetInt("timesWatchedVideo")+1);
		PlayerScript.playerScript.analyticsObject.SendMessage("setLevel",gameControllerScript.currentLevel);
		PlayerScript.playerScript.analyticsObject.SendMessage("setRandomOrNot",gameControllerScript.random);
		PlayerScript.playerScript.analyticsObject.SendMessage("WatchedVideo");
		StartCoroutine(LivesGiven());
	}
	
	
	  public virtual void FaceBookLoginButton() {
	  		GameObject.Find("ProfileEvents").SendMessage("FBLogin");
	  }
	
	
	
	/// <summary>
	/// This flag gates Purchase10 and Purchase25.
	/// </summary>
	public virtual void MakeIAPClickable ( bool x){
		iapClickable = x;
	}
	
	public virtual void WatchVideoAdButton (){
		GameObject.Find("AppLovinObject").SendMessage("ShowRewardVideo");
	}
	
	/// <summary>
	/// Shows the lives-given image with a sound for 2 seconds.
	/// </summary>
	public virtual IEnumerator LivesGiven (){
		livesGiven.enabled = true;
		AudioSource.PlayClipAtPoint(sound,transform.position,PlayerPrefs.GetInt("SFX"));
		yield return new WaitForSeconds(2);
		livesGiven.enabled = false;
	}

}

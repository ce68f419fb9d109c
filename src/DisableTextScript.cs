/*
 * Each frame, hides its own GameObject once the saved preset best score is greater than the
 * controller's current level.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DisableTextScript : MonoBehaviour{
	public virtual void  Update (){
		if(PlayerPrefs.GetInt("bestScorePreset") > GameControllerScript.gameControllerScript.currentLevel)
			gameObject.SetActive(false);
	}
}

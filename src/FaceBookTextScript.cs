/*
 * Each frame, sets txt to one of two share captions, chosen by whether the GivenContinues
 * preference equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FaceBookTextScript : MonoBehaviour{
	public Text txt;
	
	public virtual void  Update (){
		if(PlayerPrefs.GetInt("GivenContinues") == 1)
			txt.text = "(Already Claimed)\nShare on FaceBook\nBecause You <3 Us";
		else
			txt.text = "(One Time Only)\nShare on FaceBook\n+5 Lives";
	}
}

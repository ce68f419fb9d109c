/*
 * Keeps a UI Image reference, and both Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ContinueButtonSpriteChanger : MonoBehaviour{
	public Image img;
	
	public virtual void  Start (){
	}
 	
 	public virtual void  Update (){
	}
}

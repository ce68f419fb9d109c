/*
 * Each frame, tints the sprite and flips the object by which side of y = 0 it is on: white and
 * upside down below, black and upright above; exactly 0 changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class ChangeColorScript : MonoBehaviour{
	public SpriteRenderer sr;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		Vector3 scale;
		if(transform.position.y < 0){
			sr.color = Color.white;
			scale = transform.localScale;
			scale.y = -1;
			transform.localScale = scale;
		}
		
		if(transform.position.y > 0){
			sr.color = Color.black;
			scale = transform.localScale;
			scale.y = 1;
			transform.localScale = scale;
		}
	}
}

/*
 * Sixty seconds after start, re-enables the AudioSource on the object named Music and loads scene
 * 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndGameSceneScript : MonoBehaviour{
	public virtual void Start (){
		StartCoroutine(EndGame());
	}

	public virtual IEnumerator EndGame (){
		yield return new WaitForSeconds(60);
		GameObject.Find("Music").GetComponent<AudioSource>().enabled = true;
		Application.LoadLevel(0);
	}
 }

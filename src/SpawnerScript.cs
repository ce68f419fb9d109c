/*
 * Spawns copies of hazard at its own position on a repeating timer and parents each one to the
 * shared spawnedSaws container, where doors and continues clear them. On start, on enable and
 * every frame, its y is snapped to 4 above the floor line or -4 below it. The interval comes from
 * timer, which is randomized in random mode, while time counts down to the next spawn.
 */
using UnityEngine;

[System.Serializable]
public class SpawnerScript : MonoBehaviour
{
	public GameObject hazard;
	public float timer;
	public float time;
	public GameObject spawnedSaws;
	
	public virtual void  Start (){
		// Integer Range excludes its max, so the interval is 3 to 8 s at start but 5 to 7 s after
		// each enable.
		if(GameControllerScript.gameControllerScript.random)
			timer = Random.Range(3,9);
		if(spawnedSaws == null)
			spawnedSaws = GameControllerScript.gameControllerScript.spawnedSaws;
		
		Vector3 position;
		if(transform.position.y < 0){
			position = transform.position;
			position.y = -4;
			transform.position = position;
		}
		if(transform.position.y > 0){
			position = transform.position;
			position.y = 4;
			transform.position = position;
		}
	}

	public virtual void  OnEnable (){
		if(GameControllerScript.gameControllerScript.random)
			timer = Random.Range(5,8);
		if(spawnedSaws == null)
			spawnedSaws = GameControllerScript.gameControllerScript.spawnedSaws;
		
		Vector3 position;
		if(transform.position.y < 0){
			position = transform.position;
			position.y = -4;
			transform.position = position;
		}
		if(transform.position.y > 0){
			position = transform.position;
			position.y = 4;
			transform.position = position;
		}
	}
	
	public virtual void  Update (){
		time -=Time.deltaTime;
		// With time at 0, the first hazard spawns on the first Update, and a new one follows every
		// timer seconds.
		if(time <= 0){	
			time = timer;
			GameObject spawn;
			spawn = (GameObject)Instantiate(hazard,transform.position,Quaternion.identity);
			Vector3 spawnScale = spawn.transform.localScale;
			// The spawned hazard takes the spawner's x scale, so it is mirrored when the spawner
			// is.
			spawnScale.x = transform.localScale.x;
			spawn.transform.localScale = spawnScale;
			spawn.transform.parent = spawnedSaws.transform;
		}
		Vector3 position;
		if(transform.position.y < 0){
			position = transform.position;
			position.y = -4;
			transform.position = position;
		}
		if(transform.position.y > 0){
			position = transform.position;
			position.y = 4;
			transform.position = position;
		}
	}

}

/*
 * Ends the run through GameOver when the drone hits an object tagged wall.
 */
using UnityEngine;

public class DroneCrash : MonoBehaviour {

void OnCollisionEnter(Collision c){
		if (c.gameObject.tag=="wall"){
			if (DGameManager.instance.playing){
				DGameManager.instance.GameOver();
			}
			}
	}
}

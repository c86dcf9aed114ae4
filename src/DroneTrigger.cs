using UnityEngine;

public class DroneTrigger : MonoBehaviour {

void OnTriggerEnter(Collider c){
		// A hoop flown through switches off; the parking spot clears the level.
		if (c.gameObject.tag=="Hoop"){
			c.gameObject.SetActive(false);
		}
		if (c.gameObject.tag=="parkingSpot"){
			DGameManager.instance.LevelCleared();
			}
	}
}

/*
 * Runs one drone level. Awake publishes the instance and sets playing. Start finds the tagged car,
 * the hidden parking spot and the hoops. Each frame, Update finds the nearest active hoop and,
 * while playing, places the pointer above the car and turns it toward that hoop, or toward the
 * parking spot once no hoop is active. GameOver and LevelCleared each add a menu component and end
 * play; the playing flag lets only the first of them take effect.
 */
using UnityEngine;

public class DGameManager : MonoBehaviour {

	public static DGameManager instance;

	Utility util;

	public GameObject pointer;
	public Vector3 pointerOffset;

	public bool playing;

	Transform parkingSpot;
	Transform car;

	GameObject[] pointerTargets;

	Transform nearestTarget;

	bool hoopsCleared;

	Vector3 targetPos;

	void Awake(){
		instance=this;
		playing=true;
	}

	void Start () {
		util=Utility.instance;

		car=GameObject.FindGameObjectWithTag("car").transform;
		car.gameObject.GetComponent<FlyingDroneScript>().SetManualMode();

		parkingSpot=GameObject.FindGameObjectWithTag("parkingSpot").transform;
		parkingSpot.gameObject.SetActive(false);

		pointerTargets=GameObject.FindGameObjectsWithTag("Hoop");

	}

	void Update () {

			// This runs even after play ends, so the parking spot can still be revealed.
			nearestTarget=GetNearestTarget();

		if (playing) {

			// The result is null when every hoop is inactive or none exist.
			if (nearestTarget == null){
				targetPos = parkingSpot.position;
			}else{
				targetPos = nearestTarget.position;
			}

			pointer.transform.position=car.transform.position+pointerOffset;

			Vector3 relativePos = (targetPos-pointer.transform.position).normalized;
			Quaternion rot = Quaternion.LookRotation(relativePos);
			// Slerp eases the pointer toward the target. At 60 fps, t is 0.05, so each frame
			// covers 5% of the remaining angle.
			pointer.transform.rotation = Quaternion.Slerp(pointer.transform.rotation,rot,Time.deltaTime*3f);

		}
	
	}
	
	Transform GetNearestTarget(){
		if (pointerTargets.Length>0){
			Transform nTransform= null;
			float nDist = float.MaxValue;
			
			for (int i=0;i<pointerTargets.Length;i++){
				if (pointerTargets[i].activeSelf){
					if (Vector3.Distance(car.transform.position,pointerTargets[i].transform.position)<nDist){
						nTransform = pointerTargets[i].transform;
						nDist = Vector3.Distance(car.transform.position,pointerTargets[i].transform.position);
					}
				}

			}
		
			// Returns at the first hoop still active. Otherwise every hoop is cleared, so
			// nTransform is null and the parking spot is shown.
			for (int i2=0;i2<pointerTargets.Length;i2++){
				if (pointerTargets[i2].activeSelf){
					return nTransform;
				}
			}

			hoopsCleared=true;
			parkingSpot.gameObject.SetActive(true);

			return nTransform;
			
		}else{
			return null;
		}
	}

	void EndGame(){
		
		playing=false;
		
		pointer.SetActive(false);
		car.gameObject.GetComponent<FlyingDroneScript>().enabled=false;
	}

	public void GameOver(){

		if (playing){
			gameObject.AddComponent<MenuGameOver>();
			// Freeing the constraints and turning on gravity lets the crashed drone fall.
			car.gameObject.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
			car.gameObject.GetComponent<Rigidbody>().useGravity=true;
			EndGame();
		}

	}

	public void LevelCleared(){
		
		if (playing){
			gameObject.AddComponent<MenuCleared>();
			
			// Stores the highest build index cleared. GetInt returns 0 when the key is absent, and
			// level selection unlocks stored value plus one.
			if (Application.loadedLevel>PlayerPrefs.GetInt("level")){
				PlayerPrefs.SetInt("level",Application.loadedLevel);
			}
			EndGame();

		}
	}


}

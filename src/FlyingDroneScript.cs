using UnityEngine;

/// <summary>
/// Flies the drone from the four inputs that DroneInput sets, once manual mode is on.
/// </summary>
public class FlyingDroneScript : MonoBehaviour {

	public float dr;
	public float dfb;
	public float dud;
	public float drl;

	public float turnSpeed = 90;
	public float speed = 10;

	bool manualMode;

	public void SetManualMode () {
		manualMode=true;
	}

	void Update () {
		if (manualMode){
			transform.Rotate(0,dr*turnSpeed*Time.deltaTime,0);
			transform.position+=(transform.forward*dfb+transform.right*drl+Vector3.up*dud)*(speed*Time.deltaTime);
		}
	}
}

/*
 * Each frame, reads four input axes and copies them into the FlyingDroneScript fields. Upward
 * input is zeroed at or above maxHeight, while downward input still passes.
 */
using UnityEngine;

public class DroneInput : MonoBehaviour {

	public float maxHeight;

	public LeftRight rotLeftRight;
	public LeftRight moveLeftRight;
	
	public UpDown moveUpDown;
	public UpDown moveForwardBack;

	
	FlyingDroneScript fDS;
	
	float dr;
	float dfb;
	float dud;
	float drl;

	
	void Start () {
		fDS=gameObject.GetComponent<FlyingDroneScript>();

	}

	void Update () {

		dr = Input.GetAxis("DroneRotate");
		dfb = Input.GetAxis("DroneForwardBack");
		dud = Input.GetAxis("DroneUpDown");
		
		if (dud>0){
			if (transform.position.y>=maxHeight){

				dud=0;
				
			}
			
		}
		
		drl = Input.GetAxis("DroneRightLeft");
		
		fDS.dr=dr;
		fDS.dfb=dfb;
		fDS.dud=dud;
		fDS.drl=drl;
		
	}
}

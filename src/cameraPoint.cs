/*
 * While arrow keys are held, tilts the camera locally toward its start angles offset by viewAngle;
 * with no arrow held, it eases back to those start angles.
 */
using UnityEngine;

public class cameraPoint : MonoBehaviour {

	float xcam;
	float ycam;
	public float viewAngle = 8f;
	
	private Vector3 localEuler;

	// Use this for initialization
	void Start () {
		localEuler = transform.localEulerAngles;
	}

	void FixedUpdate() {

		if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow))
		{
			// Offsets are rebuilt each step, so opposite keys cancel: left plus right leaves xcam
			// at 0.
			xcam = 0;
			ycam = 0;
			//look arround for the cute
			if (Input.GetKey (KeyCode.LeftArrow))
			{
				xcam -= viewAngle;
			}
			
			if (Input.GetKey (KeyCode.RightArrow))
			{
				
				xcam += viewAngle;
				
			}
			
			if (Input.GetKey (KeyCode.UpArrow))
			{
				
				ycam += viewAngle;
				
			}
			
			if (Input.GetKey (KeyCode.DownArrow))
			{
				
				ycam -= viewAngle;
				
			}

			// Example: viewAngle 8 with Up and Right held targets pitch start minus 8 and yaw
			// start plus 8, covering 5% of the remaining turn per step.
			transform.localRotation = Quaternion.Lerp(transform.localRotation,Quaternion.Euler(new Vector3(localEuler.x-ycam,localEuler.y+xcam,localEuler.z)),0.05f);
		}else{
			xcam = 0;
			ycam = 0;
			transform.localRotation = Quaternion.Lerp(transform.localRotation,Quaternion.Euler(localEuler),0.05f);
		}

	}
}

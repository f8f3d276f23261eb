/*
 * Key 4 toggles rotate. While it is on, each frame moves the object 0.8 units along its own x axis
 * and lowers its y angle by 3 degrees, so it travels a circle at a per-frame pace.
 */
using UnityEngine;
using System;

	
[Serializable]
public class CircleRotation : MonoBehaviour
{
	
	public GameObject target;
	public bool rotate = false;
	public int timePeriod = 10;
	public object initialPos;
	public object finalPos;
	public object dist;
	public object final;

	
	public void Update() {
		if ( Input.GetKeyDown( KeyCode.Alpha4 ) ) {
			if(rotate) rotate = false;
			else rotate = true;
		}
		if(rotate) {
			transform.Translate(new Vector3(.8f, 0, 0));
			var angle = transform.eulerAngles.y - 3;
			var angleVec = transform.eulerAngles;
			angleVec.y = angle;
			transform.eulerAngles = angleVec;
		}
	}
		
	public void Main()
	{
	}	
}

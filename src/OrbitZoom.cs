using UnityEngine;
using System;

/// <summary>
/// The Orbit mode's camera: with a target it keeps the camera on an orbit at distance around it.
/// The mouse dragged with the button held orbits it and the wheel zooms.
/// </summary>
[Serializable]
public class OrbitZoom : MonoBehaviour {
	
	public Transform target;
	public float distance = 25.0f;
	
	private const float xSpeed = 250.0f;
	private const float ySpeed = 120.0f;
	private const float yMinLimit = 1;
	private const float yMaxLimit = 80;
	private const int zoomRate = 5;
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	public void Start() {
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}
	
	/// <summary>
	/// One orbit step in the way of LANNORIX_sideBar.move, shared with TouchSystemCamera: turns by
	/// the amounts, zooms by a fraction of the distance kept within 1 to 75, and puts the camera on
	/// the orbit around target.
	/// </summary>
	public void LateUpdate() {
		if (target) {
			float xAmount, yAmount, zoomAmount;
			amounts(out xAmount, out yAmount, out zoomAmount);
			
			x += xAmount * xSpeed * 0.02f;
			y -= yAmount * ySpeed * 0.02f;
			
			distance += zoomAmount * Time.deltaTime * -1 * zoomRate * Mathf.Abs(distance);
			if(distance > 75) distance = 75;
			if(distance < 1) distance = 1;
			
			y = LANNORIX_sideBar.ClampAngle(y, yMinLimit, yMaxLimit);
			
			var rotation = Quaternion.Euler(y, x, 0);
			transform.rotation = rotation;
			transform.position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		}
	}
	
	protected virtual void amounts(out float xAmount, out float yAmount, out float zoomAmount) {
		var drag = Input.GetMouseButton(0) ? 1 : 0;
		xAmount = drag * Input.GetAxis("Mouse X");
		yAmount = drag * Input.GetAxis("Mouse Y");
		zoomAmount = Input.GetAxis("Mouse ScrollWheel");
	}
}

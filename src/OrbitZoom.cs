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
	
	public void LateUpdate() {
		if (target) {
			var drag = Input.GetMouseButton(0) ? 1 : 0;
			distance = orbit(transform, target, ref x, ref y, distance, drag * Input.GetAxis("Mouse X"), drag * Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse ScrollWheel"));
		}
	}
	
	/// <summary>
	/// One orbit step in the way of LANNORIX_sideBar.move, shared with TouchSystemCamera: turns by
	/// the amounts, zooms by a fraction of the distance kept within 1 to 75, puts the camera on the
	/// orbit around target and returns the new distance.
	/// </summary>
	public static float orbit(Transform camera, Transform target, ref float x, ref float y, float distance, float xAmount, float yAmount, float zoomAmount) {
		x += xAmount * xSpeed * 0.02f;
		y -= yAmount * ySpeed * 0.02f;
		
		distance += zoomAmount * Time.deltaTime * -1 * zoomRate * Mathf.Abs(distance);
		if(distance > 75) distance = 75;
		if(distance < 1) distance = 1;
		
		y = LANNORIX_sideBar.ClampAngle(y, yMinLimit, yMaxLimit);
		
		var rotation = Quaternion.Euler(y, x, 0);
		camera.rotation = rotation;
		camera.position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		return distance;
	}
}

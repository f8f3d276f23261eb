using UnityEngine;
using System;

/// <summary>
/// The MagicWall mode's camera: the orbit of OrbitZoom, from touches. One finger drags to orbit and
/// two fingers pinch to zoom.
/// </summary>
[Serializable]
public class TouchSystemCamera : OrbitZoom {
	
	protected override void amounts(out float xAmount, out float yAmount, out float zoomAmount) {
		xAmount = 0;
		yAmount = 0;
		zoomAmount = 0;
		// Touch deltas are in pixels; a tenth of them is what the mouse axes give OrbitZoom.
		if (Input.touchCount == 1) {
			xAmount = Input.GetTouch(0).deltaPosition.x * 0.1f;
			yAmount = Input.GetTouch(0).deltaPosition.y * 0.1f;
		}
		// Fingers moving apart zoom in.
		if (Input.touchCount == 2) {
			Touch one = Input.GetTouch(0), two = Input.GetTouch(1);
			float now = (one.position - two.position).magnitude;
			float before = ((one.position - one.deltaPosition) - (two.position - two.deltaPosition)).magnitude;
			zoomAmount = (now - before) * 0.1f;
		}
	}
}

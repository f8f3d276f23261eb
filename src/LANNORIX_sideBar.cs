/*
 * Orbits this object around target using keys and on-screen repeat buttons. Each input sets one of
 * xAmount, yAmount or zoomAmount and calls move, which applies it and then clears all three.
 * Pressing a surface or ocean floor button starts a TwoPointTravel coroutine and sets moving,
 * after which move no longer changes the transform; nothing in this class sets moving back to
 * false. uTouch selects a rotated layout with only zoom and travel buttons; otherwise the full
 * layout is drawn, with arrows and a depth readout.
 */
using UnityEngine;
using System;

[Serializable]
public class LANNORIX_sideBar : MonoBehaviour {
	
	public Texture2D upButton;
	public Texture2D downButton;
	public Texture2D rightButton;
	public Texture2D leftButton;
	public Texture2D backg;
	public Texture2D plus;
	public Texture2D minus;
	
	public Texture2D oceanFloor;
	public Texture2D surface;
	
	public GUISkin plusSkin;
	public GUISkin minusSkin;
	public GUISkin arrowSkin;
	public GUISkin surSkin;
	
	public Texture2D toggleUp;
	public Texture2D toggleDown;
	
	public GUITexture xT;
	public Texture2D zoom;
	public Texture2D dep;
	public bool uTouch = false;
	public string infoText = "The Q4000 uses a specialized clean-burning system to flare both oil and gas captured by a manifold.  This manifold is connected directly to the BOP";
	
	public Transform target;
	public int zoomRate = 5;
	
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = 1;
	public float yMaxLimit = 80;
	
	public float distance = 10.0f;
	
	public OrbitZoom OrbitZoom;

	
	private float x = 0.0f;
	private float y = 0.0f;
	
	private int xAmount = 0;
	private int yAmount = 0;
	private int zoomAmount = 0;
	
	public bool moving = false;
	
	public void Start() {
		
		// Seeds the orbit angles from the starting rotation so the first move continues from the
		// current heading.
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}
	
	public void Update() {
		
		// Each held key calls move on its own, so holding two keys applies two separate steps in
		// one frame.
		if ( Input.GetKey( KeyCode.UpArrow ) || Input.GetKey( KeyCode.W ) ) {
			yAmount = -1;
			move();
		}
        if ( Input.GetKey( KeyCode.DownArrow ) || Input.GetKey( KeyCode.S ) ) {
            yAmount = 1;
			move();
		}
        if ( Input.GetKey( KeyCode.RightArrow ) || Input.GetKey( KeyCode.D ) ) {
			xAmount = 1;
			move();
		}
		if ( Input.GetKey( KeyCode.LeftArrow ) || Input.GetKey( KeyCode.A ) ) {
			xAmount = -1;
			move();
		}
		if ( Input.GetKey( KeyCode.Plus ) ) {
			zoomAmount = 1;
			move();
		}
		if ( Input.GetKey( KeyCode.Minus ) ) {
			zoomAmount = -1;
			move();
		}

	}
	
	public void OnGUI() {
	
		int xOffset = 60*2; //right and left
		int yOffset = 60; //up and down
		
		if(uTouch) {
			
			GUI.skin = arrowSkin;
			
			Quaternion angle = Quaternion.Euler(0,0,90);
			// Rotates the GUI 90 degrees about z and shifts it, so the rectangles below are laid
			// out sideways. The matrix is set again with another offset before the travel buttons.
			GUI.matrix = Matrix4x4.TRS(new Vector3(1232,-80,0), angle, Vector3.one);
			
			GUI.Box(new Rect(xOffset-69,73,852,350), backg);
			
			GUI.matrix = Matrix4x4.TRS(new Vector3(1232,0,0), angle, Vector3.one);
			
				// ZOOM GROUP, stands for plus
				GUI.skin = plusSkin;
				
				
				if(GUI.RepeatButton(new Rect(xOffset+148, yOffset+16,32,32), "")) {
					zoomAmount = 2;
					move();
				}
				
				// ZOOM GROUP
				GUI.skin = minusSkin;
			
				if(GUI.RepeatButton(new Rect(xOffset+180, yOffset+16,32,32), "")) {
					zoomAmount = -2;
					move();
				}
			
			
			// SURFACE or bottom toggles
			GUI.skin = arrowSkin;
			
				GUI.matrix = Matrix4x4.TRS(new Vector3(1232,-282,0), angle, Vector3.one);
				
				if(GUI.Button(new Rect(xOffset+540, yOffset+10,148,44),oceanFloor)) {
					moving = true;
					// StartCoroutine runs moveDown up to its first yield before returning, so
					// goingStart is set only after that part has run.
					StartCoroutine(GetComponent<TwoPointTravel>().moveDown());
					GetComponent<TwoPointTravel>().goingStart = true;
				}
			
				if(GUI.Button(new Rect(xOffset+630, yOffset+10,148,44),surface)) {
					moving = true;
					StartCoroutine(GetComponent<TwoPointTravel>().moveUp());
				}
			
		} else {
			
			GUI.skin = minusSkin;
			
			GUI.skin = arrowSkin;
			
			GUI.Box(new Rect(xOffset-69,73,852,350), backg);
			
			// Shows the dist value of the TwoPointTravel on this object followed by "ft.".
			GUI.Label(new Rect(xOffset+20, yOffset+19,100,30), GetComponent<TwoPointTravel>().dist+"ft.");
			
			GUI.Label(new Rect(xOffset-51, yOffset+16,100,40), dep);
			
			GUI.Label(new Rect(xOffset+100, yOffset+22,100,30), zoom);
		
			
			
			// SURFACE or bottom toggles
			GUI.skin = arrowSkin;
			
				if(GUI.Button(new Rect(xOffset+540, yOffset+10,148,44),oceanFloor)) {
					moving = true;
					StartCoroutine(GetComponent<TwoPointTravel>().moveDown());
					GetComponent<TwoPointTravel>().goingStart = true;
				}
			
				if(GUI.Button(new Rect(xOffset+630, yOffset+10,148,44),surface)) {
					moving = true;
					StartCoroutine(GetComponent<TwoPointTravel>().moveUp());
				}
			
			
			// The up/down
			if(GUI.RepeatButton(new Rect(xOffset+328,29,64,64), upButton)) {
				yAmount = -1;
				move();
			}
			if(GUI.RepeatButton(new Rect(xOffset+328,512,64,64), downButton)) {
				yAmount = 1;
				move();
			}
			
			// Left/right
			if(GUI.RepeatButton(new Rect(xOffset+742,270,64,64), rightButton)) {
				xAmount = 1;
				move();
			}
			if(GUI.RepeatButton(new Rect(xOffset-91,270,64,64), leftButton)) {
				xAmount = -1;
				move();
			}
			
			// ZOOM GROUP, stands for plus
			GUI.skin = plusSkin;
			
			if(GUI.RepeatButton(new Rect(xOffset+148, yOffset+16,32,32), "")) {
				zoomAmount = 2;
				move();
			}
			
			// ZOOM GROUP
			GUI.skin = minusSkin;
		
			if(GUI.RepeatButton(new Rect(xOffset+180, yOffset+16,32,32), "")) {
				zoomAmount = -2;
				move();
			}
		
		}
	}
		
	public void move() {
		if(moving == false) {
			if (target) {

				// Rotation steps are fixed per call, not scaled by frame time: with the default
				// speeds, x changes by 5 degrees and y by 2.4 degrees per call.
				x += xAmount* xSpeed * 0.02f;
				y -= yAmount* ySpeed * 0.02f;
				
				// Zoom scales distance by (1 - zoomAmount * deltaTime * zoomRate). A plus button
				// at 0.02 s per frame with zoomRate 5 gives a factor of 0.8, taking distance from
				// 10 to 8; the result is then held between 1 and 75.
				distance += zoomAmount * Time.deltaTime * -1 * zoomRate * Mathf.Abs(distance);
				if(distance > 75) distance = 75;
				if(distance < 1) distance = 1;

				y = ClampAngle(y, yMinLimit, yMaxLimit);

				var rotation = Quaternion.Euler(y, x, 0);
				// Places the camera distance units back along its own view direction from target,
				// so it always faces target.
				var position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

				transform.rotation = rotation;
				transform.position = position;
				
				xAmount = 0;
				yAmount = 0;
				zoomAmount = 0;
			}
		}
	}
	
	public static float ClampAngle(float angle, float min, float max) {
		// Wraps by a single turn only, then clamps: -365 becomes -5, which is then clamped up to
		// yMinLimit, 1 by default.
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	public void Main()
	{
	}
}

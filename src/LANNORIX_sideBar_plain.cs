/*
 * Orbits this object around target using arrow or WASD keys, the plus and minus keys, and
 * on-screen repeat buttons. It always draws the full layout: background, zoom label, four arrows
 * and zoom buttons. Each input sets one of xAmount, yAmount or zoomAmount and calls move, which
 * applies it and clears all three. move does nothing while moving is true or target is unset.
 * GUI.depth 1 places this GUI behind any drawn at depth 0.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LANNORIX_sideBar_plain : MonoBehaviour {
	
	public Texture2D upButton;
	public Texture2D downButton;
	public Texture2D rightButton;
	public Texture2D leftButton;
	public Texture2D backg;
	public Texture2D plus;
	public Texture2D minus;
	
	public GUISkin plusSkin;
	public GUISkin minusSkin;
	public GUISkin arrowSkin;
	public GUISkin surSkin;
	
	public Texture2D toggleUp;
	public Texture2D toggleDown;
	
	public GUITexture xT;
	public Texture2D zoom;
	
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
	
	public ArrayList[] array = new ArrayList[15];
	
	/// <summary>
	/// Seeds x and y from the current rotation so the orbit continues from the starting heading.
	/// </summary>
	public void Start() {
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}

	
	public void Update() {
		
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
		
		GUI.depth = 1;
		
		int xOffset = 60*2; //right and left
		int yOffset = 60; //up and down

		GUI.skin = minusSkin;
		
		GUI.skin = arrowSkin;
		
		GUI.Box(new Rect(xOffset-69,73,852,350), backg);
		
			GUI.Label(new Rect(xOffset,yOffset+22,100,30), zoom);
		
		
		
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
			
			// The buttons use a zoomAmount of 2 or -2, twice the keyboard step, so each button
			// frame changes distance twice as much.
			if(GUI.RepeatButton(new Rect(xOffset+48, yOffset+16,32,32), "")) {
				zoomAmount = 2;
				move();
			}
			
			// ZOOM GROUP
			GUI.skin = minusSkin;
		
			if(GUI.RepeatButton(new Rect(xOffset+80, yOffset+16,32,32), "")) {
				zoomAmount = -2;
				move();
			}
		
	}
		
	public void move() {
		if(moving == false) {
			if (target) {

				// With the default speeds, each call turns x by 5 degrees and y by 2.4 degrees,
				// independent of frame time.
				x += xAmount* xSpeed * 0.02f;
				y -= yAmount* ySpeed * 0.02f;
				
				// Distance changes in proportion to itself, so each step is the same fraction at
				// any range. With zoomAmount -2, deltaTime 0.02 and zoomRate 5, distance grows by
				// a factor of 1.2 and is then held between 3 and 75.
				distance += zoomAmount * Time.deltaTime * -1 * zoomRate * Mathf.Abs(distance);
				if(distance > 75) distance = 75;
				if(distance < 3) distance = 3;

				y = ClampAngle(y, yMinLimit, yMaxLimit);

				var rotation = Quaternion.Euler(y, x, 0);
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
		// Only one 360-degree correction is applied before clamping to the limits, 1 to 80 by
		// default.
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	public void Main()
	{
	}
}

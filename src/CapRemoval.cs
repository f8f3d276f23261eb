/*
 * Steps a scene through a fixed sequence of stages, advancing one stage per click of the on-screen
 * next button or through number keys 1 to 4. The bool flags oil, raise, lower, lower2 and lower3
 * record how far the sequence has got. Every branch tests them from the latest stage backwards, so
 * one click advances exactly one stage. Each stage starts lowerGameObject as a coroutine to shift
 * an object on y, or changes the particle emitters on part and part2. Key 2 also reads the down
 * flag of the TwoPointTravel on cam before raising this object.
 */
using UnityEngine;
using System.Collections;
using System;

	
[Serializable]
public class CapRemoval : MonoBehaviour
{

	public bool guiElement = true;
	public GUISkin skins;
	public Texture2D next;
	
	private object oPos;
	
	public int count = 0;
	public object maxNum;
	
	public bool raise = false;
	public bool reset = false;
	public bool oil = true;
	
	public GameObject cam;
	
	public GameObject part;
	public GameObject part2;
	public bool addNewStuff = true;
	public GameObject newStuff;
	public GameObject newStuff2;
	public GameObject newStuff3;
	public GameObject cap;
	
	public bool lower = false;
	public bool lower2 = false;
	public bool lower3 = false;
	
	public int movSpeed = 3;
	
	public void Start()
	{
		oPos = transform.position;
	}
	

	public void OnGUI() {
		GUI.depth = 0;
		GUI.skin = skins;

		int xOffset = 120;
		int yOffset = 60;
		
		// From the inspector defaults, five clicks run the stages in order. First, part stops
		// emitting. Second, this object rises by 15. Third, cap rises by 15 and newStuff drops by
		// 8.5. Fourth, newStuff2 drops by 8.5. Fifth, newStuff3 rises by 18 and part2 emission is
		// fixed at 50. Any later click stops part2.
		if(GUI.Button(new Rect(xOffset+630, yOffset+10,148,44),next)) {
			if(lower && lower2 && lower3)
				part2.GetComponent<ParticleEmitter>().emit = false;
			else if(lower && lower2 && !lower3) {
				lower3 = true;
				StartCoroutine(lowerGameObject(newStuff3, 18));
				part2.GetComponent<ParticleEmitter>().maxEmission = 50;
				part2.GetComponent<ParticleEmitter>().minEmission = 50;
			} else if (lower) {
				lower2 = true;
				StartCoroutine(lowerGameObject(newStuff2, -8.5f));
			} else if(raise && !lower) {
				StartCoroutine(lowerGameObject(cap, 15));
				lower = true;
				StartCoroutine(lowerGameObject(newStuff, -8.5f));
			
			} else if (!raise && !oil) {
				StartCoroutine(lowerGameObject(this, 15));
				raise = true;
			}
			else if (oil) {
			
				oil = false;
				
				part.GetComponent<ParticleEmitter>().emit = false;
			}
		
		}
	}
		
	public void Update() {
	
		if ( Input.GetKeyDown( KeyCode.Alpha1 ) ) {
			part.GetComponent<ParticleEmitter>().emit = false;
		}

		if ( Input.GetKeyDown( KeyCode.Alpha2 ) ) {
			// Every press while raise is set starts another 15-unit cap move.
			if(raise) {
				StartCoroutine(lowerGameObject(cap, 15));
			}
			if(cam.GetComponent<TwoPointTravel>().down == true && raise == false) {
				StartCoroutine(lowerGameObject(this, 15));
				raise = true;
			}
		}
	
		if ( Input.GetKeyDown( KeyCode.Alpha3 )) {
			if(raise && lower && lower2 && lower3) {
			}
			else if(raise && lower && lower2 && !lower3) {
				lower3 = true;
				StartCoroutine(lowerGameObject(newStuff3, 18));
				part2.GetComponent<ParticleEmitter>().maxEmission = 50;
				part2.GetComponent<ParticleEmitter>().minEmission = 50;
			} else if (raise && lower) {
				lower2 = true;
				StartCoroutine(lowerGameObject(newStuff2, -8.5f));
			}
			else if(raise) {
				lower = true;
				StartCoroutine(lowerGameObject(newStuff, -8.5f));
			}
		}
		if ( Input.GetKeyDown( KeyCode.Alpha4 ) && raise && lower3) {	
			part2.GetComponent<ParticleEmitter>().emit = false;
		} 
	}

	
	/// <summary>
	/// Moves gObj by dist on y straight away, then eases it back from its start to that target over
	/// movSpeed seconds, 3 at the default.
	/// </summary>
	public IEnumerator lowerGameObject(object gObj, float dist) {
		// Accepts either a GameObject or a Component such as this script; anything else fails the
		// Component cast.
		Transform objTransform = (gObj is GameObject) ? ((GameObject)gObj).transform : ((Component)gObj).transform;
		Vector3 initialPos = objTransform.position;
		float final = initialPos.y + dist;

		Vector3 movedPos = objTransform.position;
		movedPos.y = final;
		objTransform.position = movedPos;
					
		var targetPos = objTransform.position;
		
		// With movSpeed 3, rate is about 0.333, so progress passes 1 after roughly three seconds
		// of frames.
		var rate = 1f/movSpeed;
		var progress = 0.0f;
		
		while (progress < 1.0f) {
			var step = Mathf.SmoothStep(0.0f, 1.0f, progress);
			var newPos = Vector3.Lerp(initialPos, targetPos, step);
			
			objTransform.position = newPos;
			
			// Yielding before advancing progress makes the first frame sit exactly at the start
			// position.
			yield return null;
            progress += Time.deltaTime * rate;
		}
		yield break;
	}
	
	public void Main()
	{
	}	
}

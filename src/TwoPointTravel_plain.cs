/*
 * Runs the same surface-to-underwater camera switch as TwoPointTravel, except that the Web flag
 * drives a LANNORIX_sideBar_plain. Update shows the depth text and, on the key press, starts
 * moveDown or moveUp depending on down. The coroutines move camera1 with iTween and switch the
 * part and bubbles emitters and the s and fLight objects. They end by turning back on the
 * controllers chosen by the MagicWall, Orbit and Web flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class TwoPointTravel_plain : MonoBehaviour
{
	public bool MagicWall;
	public bool Web;
	public bool Orbit;
	public GameObject point1;
	public GameObject point2;
	public UnityEngine.KeyCode key;
	public GameObject camera1;
	public GameObject focusBelow;
	public GameObject focusAbove;
	public bool down;
	public GameObject s;
	public GameObject fLight;
	public GameObject part;
	public GameObject bubbles;
	public OrbitZoom OrbitZoom;
	public TouchSystemCamera TouchSystemCamera;
	public LANNORIX_sideBar_plain LANNORIX_sideBar;
	public object counter;
	public int dist;
	public string txt;
	public string prefix;
	public string ft;
	public int i;
	public UnityEngine.GUIText gText;
	public bool goingStart;
	public bool goingEnd;
	public bool comingStart;

	public TwoPointTravel_plain()
	{
		this.MagicWall = false;
		this.Web = false;
		this.Orbit = false;
		this.down = false;
		this.dist = 0;
		this.txt = string.Empty;
		this.prefix = "Depth:";
		this.ft = "ft.";
		this.i = 0;
		this.goingStart = false;
		this.goingEnd = false;
		this.comingStart = false;
	}

	public virtual void Start()
	{
		// Sets the skybox material's _Blend property to 0 when the scene starts.
		RenderSettings.skybox.SetFloat("_Blend", 0f);
	}

	public virtual void Update()
	{
		this.gText.text = this.prefix + this.dist + this.ft;
		// Depth is minus the height times 100: y = -0.5 gives 50. The lines below clamp it to
		// 0..5000.
		this.dist = checked((int)(this.camera1.transform.position.y * 100 * -1));
		if (this.dist > 5000)
		{
			this.dist = 5000;
		}
		if (this.dist < 0)
		{
			this.dist = 0;
		}

		// down becomes true only 3 seconds into moveDown, so until then this branch, not the
		// moveUp branch, handles the key.
		if ((!this.down && Input.GetKeyDown(this.key)))
		{
			this.gText.enabled = true;
			StartCoroutine(this.moveDown());
			this.goingStart = true;
			// The part emitter runs during the descent and stops once a rise starts.
			this.part.GetComponent<ParticleEmitter>().emit = true;
		}
		else
		{
			if ((this.down == true && Input.GetKeyDown(this.key)))
			{
				StartCoroutine(this.moveUp());
				this.part.GetComponent<ParticleEmitter>().emit = false;
			}
		}
		// Pressing Alpha9 in any state logs the level count and loads the scene named Relief Well
		// Movie.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha9))
		{
			UnityEngine.Debug.Log(UnityEngine.Application.levelCount);
			UnityEngine.Application.LoadLevel("Relief Well Movie");
		}

	}

	public virtual IEnumerator moveDown()
	{
		this.TouchSystemCamera.enabled = false;
		this.OrbitZoom.enabled = false;
		Boo.Lang.Hash startArgs = new Boo.Lang.Hash();
		startArgs.Add("position", new Vector3(-31.24f, -3.7f, 28.25f));
		startArgs.Add("time", 3);
		iTween.moveTo(this.camera1, startArgs);
		// The rotation changes at once, while the position keeps tweening over 3 seconds.
		this.camera1.transform.eulerAngles = new Vector3(0, 82.57f, 0);
		yield return new WaitForSeconds(2);
		// The bubbles emit only between 2 and 3 seconds into the descent.
		this.bubbles.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(1);
		this.down = true;
		this.bubbles.GetComponent<ParticleEmitter>().emit = false;
		Boo.Lang.Hash diveArgs = new Boo.Lang.Hash();
		diveArgs.Add("position", new Vector3(-31.5f, -53, 27.8f));
		diveArgs.Add("time", 10);
		iTween.moveTo(this.camera1, diveArgs);
		this.OrbitZoom.target = this.focusBelow.transform;
		yield return new WaitForSeconds(5);
		// s and fLight turn off halfway through the dive, and moveUp turns them back on halfway
		// through the rise.
		this.s.active = false;
		this.fLight.active = false;
		yield return new WaitForSeconds(5);
		if (this.Orbit)
		{
			this.OrbitZoom.enabled = true;
			this.OrbitZoom.distance = 10;
		}
		if (this.MagicWall)
		{
			this.TouchSystemCamera.distance = 10;
			this.TouchSystemCamera.target = this.focusBelow.transform;
			this.TouchSystemCamera.enabled = true;
		}
		if (this.Web)
		{
			this.LANNORIX_sideBar.target = this.focusBelow.transform;
			this.LANNORIX_sideBar.distance = 10;
			this.LANNORIX_sideBar.moving = false;
		}
	}

	public virtual IEnumerator moveUp()
	{
		this.down = false;
		this.TouchSystemCamera.enabled = false;
		this.OrbitZoom.enabled = false;
		// comingStart stays true only for the ten seconds of the rise.
		this.comingStart = true;
		Boo.Lang.Hash riseArgs = new Boo.Lang.Hash();
		riseArgs.Add("position", new Vector3(-31.24f, 3.7f, 28.25f));
		riseArgs.Add("time", 10);
		iTween.moveTo(this.camera1, riseArgs);
		this.OrbitZoom.target = this.focusAbove.transform;
		yield return new WaitForSeconds(5);
		this.s.active = true;
		this.fLight.active = true;
		yield return new WaitForSeconds(5);
		this.comingStart = false;
		if (this.Orbit)
		{
			// With Orbit set, the camera surfaces with OrbitZoom at distance 25, against 10
			// underwater.
			this.OrbitZoom.distance = 25;
			this.OrbitZoom.enabled = true;
		}
		if (this.MagicWall)
		{
			this.TouchSystemCamera.target = this.focusAbove.transform;
			this.TouchSystemCamera.distance = 40;
			this.TouchSystemCamera.enabled = true;
		}
		if (this.Web)
		{
			this.LANNORIX_sideBar.target = this.focusAbove.transform;
			this.LANNORIX_sideBar.moving = false;
			this.LANNORIX_sideBar.distance = 40;
		}
	}

	public virtual void Main()
	{
	}
}

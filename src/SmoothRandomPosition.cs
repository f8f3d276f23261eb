/*
 * Moves the object around the position it had at Start by a smoothly varying offset that range
 * scales on each axis.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothRandomPosition : MonoBehaviour
{
	public float speed;
	public Vector3 range;
	private Perlin noise;
	private Vector3 position;

	public SmoothRandomPosition()
	{
		this.speed = 1f;
		this.range = new Vector3(1f, 1f, 1f);
		this.noise = new Perlin();
	}

	public virtual void Start()
	{
		this.position = this.transform.position;
	}

	public virtual void Update()
	{
		// The offset is added to the Start position rather than to the current one, so offsets
		// never add up from frame to frame.
		this.transform.position = this.position + Vector3.Scale(SmoothRandom.GetVector3(this.speed), this.range);
	}

	public virtual void Main()
	{
	}
}

/*
 * Keeps a shared static heat value that each frame's Update lowers by the elapsed seconds while it
 * is above zero.
 */
using System;
using UnityEngine;

[Serializable]
public class SeagullSoundHeat : MonoBehaviour
{
	public static float heat = 0;
	public virtual void Update()
	{
		if (heat > 0)
		{
			heat -= UnityEngine.Time.deltaTime;
		}
	}

	public virtual void Main()
	{
	}
}

// Stand-in for the iTween tweening library, with moveTo alone: it moves the object in a straight line
// from where it is to "position" over "time" seconds, a frame at a time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	// A later move of the same object replaces the earlier one.
	public static void moveTo(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.elapsed = 0;
		tween.enabled = true;
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, elapsed / time);
		if (elapsed >= time)
			enabled = false;
	}
}

// Stand-in for the Perlin and SmoothRandom helper scripts that SmoothRandomPosition uses: smooth
// one-dimensional gradient noise, about -1..1 an axis, that changes with Time.time * speed.
using UnityEngine;

public class Perlin
{
	readonly float[] gradients = new float[256];

	public Perlin()
	{
		var random = new System.Random(1);
		for (int i = 0; i < gradients.Length; i++)
			gradients[i] = (float)random.NextDouble() * 2 - 1;
	}

	// Each whole number has its own slope; between two, their ramps are blended smoothly.
	public float Noise(float x)
	{
		int i = (int)System.Math.Floor(x);
		float f = x - i;
		float fromLeft = gradients[i & 255] * f, fromRight = gradients[(i + 1) & 255] * (f - 1);
		return 2 * Mathf.SmoothStep(fromLeft, fromRight, f);
	}
}

public static class SmoothRandom
{
	static readonly Perlin noise = new Perlin();

	// Each axis reads the noise at its own offset, so the three wander apart.
	public static Vector3 GetVector3(float speed)
	{
		float time = Time.time * speed;
		return new Vector3(noise.Noise(time), noise.Noise(time + 100.3f), noise.Noise(time + 200.7f));
	}
}

// Stands in for the UnityRandom library (Mersenne Twister random numbers): a working generator on
// System.Random with the two draws the game uses. The library seeds from the clock; here the seed is drawn
// from UnityEngine.Random (reseeded by Engine.Reset), so runs of the game, CPU play included, repeat.
using System;

public class UnityRandom
{
	readonly Random mRandom;

	public UnityRandom ()
	{
		mRandom = new Random(UnityEngine.Random.Range(0, int.MaxValue));
	}

	/// <summary>Uniform value in 0..1.</summary>
	public float Value ()
	{
		return (float)mRandom.NextDouble();
	}

	/// <summary>Exponential deviate with rate lambda (mean 1/lambda, never negative).</summary>
	public float Exponential (float lambda)
	{
		return (float)(-Math.Log(1.0 - mRandom.NextDouble()) / lambda);
	}
}

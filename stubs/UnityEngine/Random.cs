// Stand-in for the Unity engine: Random over one seedable System.Random. Not the engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// 0..1, both ends included
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

		// Upper bound included
		public static float Range(float min, float max) => min + (max - min) * value;

		// Upper bound excluded; min when both are equal
		public static int Range(int min, int max) =>
			min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;

		public static Vector3 onUnitSphere {
			get {
				float z = Range(-1f, 1f), a = Range(0f, 2 * Mathf.PI), r = Mathf.Sqrt(1 - z * z);
				return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
			}
		}
	}
}

// Stand-in for Unity's Mathf and Random: float math helpers and a seedable random source.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
		public static float Round(float f) => (float)Math.Round(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Log(float f, float p) => (float)Math.Log(f, p);
		public static float Atan(float f) => (float)Math.Atan(f);
	}

	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		/// <summary>
		/// The same seed gives other numbers here than in Unity, whose generator differs from
		/// System.Random.
		/// </summary>
		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		/// <summary>Between 0 and 1, both included.</summary>
		public static float value => (float)(s_Rng.Next(0, 0x1000001) / (double)0x1000000);
		/// <summary>min included, max excluded (min when they are equal).</summary>
		public static int Range(int min, int max) => max > min ? s_Rng.Next(min, max) : min;
		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}

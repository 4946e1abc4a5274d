// Stand-in for UnityEngine.Random: random numbers drawn from System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		public static float value { get { return (float)s_Random.NextDouble(); } }

		// Both bounds inclusive, as in Unity.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)s_Random.NextDouble();
		}

		// max exclusive, as in Unity.
		public static int Range(int min, int max)
		{
			return s_Random.Next(min, max);
		}
	}
}

// Stand-in for Unity's Time: advances by a fixed step each frame so runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Unscaled seconds per frame; the host may change it.</summary>
		public static float step = 1f / 60f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; internal set; }

		internal static void Advance()
		{
			unscaledDeltaTime = step;
			deltaTime = step;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
		}


		internal static void Reset()
		{
			time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
		}
	}
}

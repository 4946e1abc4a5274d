// Stands in for UnityEngine.Screen, ScreenOrientation and SleepTimeout: a phone screen whose sides swap with the orientation.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		Landscape = 3
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		private static ScreenOrientation _orientation = ScreenOrientation.Landscape;

		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static ScreenOrientation orientation
		{
			get { return _orientation; }
			set
			{
				bool wasPortrait = _orientation == ScreenOrientation.Portrait || _orientation == ScreenOrientation.PortraitUpsideDown;
				bool isPortrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
				// The sides swap at once here; on a device Unity reports the new ones only after
				// the screen has turned.
				if (wasPortrait != isPortrait)
				{
					int side = width;
					width = height;
					height = side;
				}
				_orientation = value;
			}
		}

		internal static void Reset()
		{
			_orientation = ScreenOrientation.Landscape;
			width = 1280;
			height = 720;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}

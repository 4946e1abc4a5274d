/*
 * Holds the durations of puzzle moving, rotating, step adding and pipe water animations, plus a
 * per-level count of added steps, under the config name "AnimationTiming".
 */
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace ShadowPuzzles.Configs
{
	public sealed class AnimationTimingConfig : Config<AnimationTimingConfig, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "AnimationTiming";
		public readonly int AdditionalStepLeftPerLevel = 10;

		public readonly float PuzzleMovingAnimTime = 0.5f;
		public readonly float PuzzleRotatingAnimTime = 0.5f;
		public readonly float AddStepAnimTime = 1f;
		public readonly float PuzzleTubeWaterAnimTime = 0.8f;

		public AnimationTimingConfig() : base(FILE_NAME)
		{
		}
	}
}

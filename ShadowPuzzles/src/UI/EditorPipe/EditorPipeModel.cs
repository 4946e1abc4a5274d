using SyroLio.Domain;
using ShadowPuzzles.Domain.Pipe;

namespace ShadowPuzzles.UI.EditorPipe
{
	/// <summary>
	/// Pipe editor state: the level being edited, the pipe type being painted and whether the
	/// shuffled start layout is shown.
	/// </summary>
	public class EditorPipeModel : DomainObject
	{
		public int DrawingType;
		public bool ShowLevelInStart;

		public EditorPipeModel(PipeLevelInfo level)
		{
			Level = level;
		}

		public PipeLevelInfo Level { get; private set; }
	}
}

using System;
using SyroLio.Domain;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// One tile of a level. Type means a pipe shape, a crouser colour or a mosaic home cell,
	/// depending on the game.
	/// </summary>
	[Serializable]
	public class PuzzleElementInfo : DomainObject, ICloneable
	{
		/// <summary>
		/// A field, so callers can pass it by ref.
		/// </summary>
		public PositionInField Position;
		public int Type;

		public PuzzleElementInfo(PositionInField position, int type)
		{
			Position = position;
			Type = type;
		}

		public object Clone()
		{
			return new PuzzleElementInfo(Position, Type);
		}
	}
}

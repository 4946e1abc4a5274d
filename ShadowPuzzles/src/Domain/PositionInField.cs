using System;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// A cell on the field: X grows to the right, Y upward. A value type, so copies never share a
	/// cell; OutsidePos marks "off the board".
	/// </summary>
	[Serializable]
	public struct PositionInField
	{
		public int X;
		public int Y;

		/// <summary>
		/// Far from every cell the code builds, including those just outside the board.
		/// </summary>
		public static PositionInField OutsidePos
		{
			get { return new PositionInField(-100, -100); }
		}

		public PositionInField(int x, int y)
		{
			X = x;
			Y = y;
		}

		public static PositionInField operator +(PositionInField first, PositionInField second)
		{
			return new PositionInField(first.X + second.X, first.Y + second.Y);
		}

		public static bool operator ==(PositionInField first, PositionInField second)
		{
			return first.X == second.X && first.Y == second.Y;
		}

		public static bool operator !=(PositionInField first, PositionInField second)
		{
			return !(first == second);
		}

		public override bool Equals(object obj)
		{
			return obj is PositionInField && this == (PositionInField)obj;
		}

		public override int GetHashCode()
		{
			return X * 397 ^ Y;
		}

		public override string ToString()
		{
			return string.Format("({0}, {1})", X, Y);
		}
	}
}

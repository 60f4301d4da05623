/*
 * Serializable grid coordinate compared by value: two cells are equal when both x and y match, and
 * the hash uses the same two fields.
 */
using ProtoBuf;

namespace SaveData {
	[ProtoContract]
	public class Cell
	{
		int _x = 0;
		int _y = 0;

		public Cell ()
		{
			x = 0;
			y = 0;
		}

		public Cell( int xx, int yy)
		{
			x = xx;
			y = yy;
		}

		[ProtoMember(1)]
		public int x {
			get { return _x; }
			set { _x = value; }
		}

		[ProtoMember(2)]
		public int y {
			get { return _y; }
			set { _y = value; }
		}

		public override bool Equals (object o)
		{
			Cell other = o as Cell;

			if (other == null)
				return false;

			if (other.x == x 
			    && other.y == y)
				return true;

			return false;
		}

		public override int GetHashCode ()
		{
			// Example: (3,5) and (5,3) both hash to 6.
			return x ^ y;
		}
	}
}

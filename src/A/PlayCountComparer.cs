/*
 * Reads each item as an int pair through CastToIntPair.From and compares only the Value parts;
 * equal and smaller values share the last return.
 */
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class PlayCountComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			System.Collections.Generic.KeyValuePair<int, int> keyValuePair = CastToIntPair.From(a);
			if (keyValuePair.Value > CastToIntPair.From(b).Value)
			{
				return WO.AB(70011);
			}
			return WO.AB(70015);
		}
	}
}

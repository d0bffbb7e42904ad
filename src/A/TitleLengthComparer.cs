/*
 * Orders items by the Length of their PGB.AB result, giving separate results for longer, shorter
 * and equal lengths.
 */
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class TitleLengthComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			int firstLength = PGB.AB(FAC.AB(a)).Length;
			int secondLength = PGB.AB(FAC.AB(b)).Length;
			if (firstLength > secondLength)
			{
				return WO.AB(69951);
			}
			if (firstLength < secondLength)
			{
				return WO.AB(69955);
			}
			// Reached only when both lengths match, for example two results that each have a
			// Length of five.
			return WO.AB(69959);
		}
	}
}

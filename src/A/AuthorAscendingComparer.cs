/*
 * Orders items by the IB string read through FAC.AB, first before second; ignoreCase is set
 * whenever WO.AB(69979) is nonzero.
 */
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class AuthorAscendingComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			string first = FAC.AB(a).IB;
			string second = FAC.AB(b).IB;
			return string.Compare(first, second, WO.AB(69979) != 0);
		}
	}
}

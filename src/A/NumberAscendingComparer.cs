/*
 * Orders items by their QGB.AB value; there are only two results, so equal values fall to the
 * second return along with greater ones.
 */
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class NumberAscendingComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			if (QGB.AB(FAC.AB(a)) < QGB.AB(FAC.AB(b)))
			{
				return WO.AB(69995);
			}
			return WO.AB(69999);
		}
	}
}

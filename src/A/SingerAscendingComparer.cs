/*
 * Orders items by their bez strings with a culture-aware comparison, using options cast from
 * WO.AB(69971).
 */
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace A
{
	internal sealed class SingerAscendingComparer<T> : IComparer<T>
	{
		/// <summary>
		/// Built once per comparer from the culture named by VO.AB(59115), so every call reuses the
		/// same comparison rules.
		/// </summary>
		private CompareInfo compareInfo = CompareInfo.GetCompareInfo(VO.AB(59115));
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			string first = FAC.AB(a).bez;
			string second = FAC.AB(b).bez;
			return compareInfo.Compare(first, second, (CompareOptions)WO.AB(69971));
		}
	}
}

/*
 * Orders items by their NGB.AB strings, lowercased with the current culture and trimmed, so
 * surrounding whitespace does not affect the order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class TypeAscendingComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			string text = NGB.AB(FAC.AB(a)).ToLower().Trim();
			string text2 = NGB.AB(FAC.AB(b)).ToLower().Trim();
			return string.Compare(text, text2, WO.AB(69987) != 0);
		}
	}
}

/*
 * Reverses the type order by comparing the lowercased NGB.AB strings in swapped order; here the
 * strings are not trimmed before the comparison.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class TypeDescendingComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			string text = NGB.AB(FAC.AB(a)).ToLower();
			string text2 = NGB.AB(FAC.AB(b)).ToLower();
			return string.Compare(text2, text, WO.AB(69991) != 0);
		}
	}
}

/*
 * Mirrors the number order with the test flipped to greater-than; equal values, like smaller ones,
 * fall through to the final return.
 */
using System.Collections.Generic;
using System.Collections;

namespace A
{
	internal sealed class NumberDescendingComparer<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			return CompareItems(x, y);
		}

		private int CompareItems(object a, object b)
		{
			if (QGB.AB(FAC.AB(a)) > QGB.AB(FAC.AB(b)))
			{
				return WO.AB(70003);
			}
			return WO.AB(70007);
		}
	}
}

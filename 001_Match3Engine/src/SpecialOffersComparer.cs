/*
 * Orders the special offers by their priority, the highest first.
 */
using System.Collections.Generic;

public class SpecialOffersComparer : IComparer<SpecialOffer>
{
	public int Compare(SpecialOffer x, SpecialOffer y)
	{
		return y.Priority.CompareTo(x.Priority);
	}
}

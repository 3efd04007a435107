/*
 * NodeSearch is a heap entry that pairs a node ID with a cost: the int constructor sets F and the
 * float one sets Fv. AStar's heap reads only Fv, while CompareTo and SortOnFvalue order entries by
 * F.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NodeSearch : System.IComparable<NodeSearch> {

	int id;
	public int F;
	public float Fv;

	public NodeSearch(int i, int f)
	{
		id = i;
		F = f;
	}

	public NodeSearch(int i, float f)
	{
		id = i;
		Fv = f;
	}

	public int ID
	{
		get { return id; }
		private set { this.id = value; }
	}

	public int CompareTo(NodeSearch b) {
		return F.CompareTo(b.F);
	}
}

public class SortOnFvalue : IComparer<NodeSearch>
{
  public int Compare(NodeSearch a, NodeSearch b)
	{
		if (a.F > b.F)
			return 1;
		if (a.F < b.F)
			return -1;
		else
			return 0;
	}
}

/*
 * Cuts a simple polygon (its points in order, either way round) into triangles by clipping ears:
 * a corner that turns the polygon's way and holds no other point is cut off as a triangle, until
 * three points are left. The triangles index the given points, wound clockwise as the engine draws
 * a mesh's front faces. A polygon that crosses itself gives the triangles found before no ear is
 * left.
 */
using System.Collections.Generic;
using UnityEngine;

public class Triangulator
{
	private readonly Vector2[] _points;

	public Triangulator(Vector2[] points)
	{
		_points = points;
	}

	public int[] Triangulate()
	{
		List<int> triangles = new List<int>();
		if (_points == null || _points.Length < 3)
		{
			return triangles.ToArray();
		}
		List<int> polygon = new List<int>();
		bool counterClockwise = SignedArea() > 0f;
		for (int i = 0; i < _points.Length; i++)
		{
			polygon.Add(counterClockwise ? i : _points.Length - 1 - i);
		}
		while (polygon.Count > 3)
		{
			int ear = FindEar(polygon);
			if (ear < 0)
			{
				return triangles.ToArray();
			}
			AddTriangle(triangles, polygon[(ear + polygon.Count - 1) % polygon.Count], polygon[ear], polygon[(ear + 1) % polygon.Count]);
			polygon.RemoveAt(ear);
		}
		AddTriangle(triangles, polygon[0], polygon[1], polygon[2]);
		return triangles.ToArray();
	}

	private float SignedArea()
	{
		float area = 0f;
		for (int i = 0; i < _points.Length; i++)
		{
			Vector2 a = _points[i];
			Vector2 b = _points[(i + 1) % _points.Length];
			area += a.x * b.y - b.x * a.y;
		}
		return area * 0.5f;
	}

	private int FindEar(List<int> polygon)
	{
		int count = polygon.Count;
		for (int i = 0; i < count; i++)
		{
			Vector2 prev = _points[polygon[(i + count - 1) % count]];
			Vector2 corner = _points[polygon[i]];
			Vector2 next = _points[polygon[(i + 1) % count]];
			if (Cross(prev, corner, next) <= Mathf.Epsilon)
			{
				continue;
			}
			bool holdsPoint = false;
			for (int j = 0; j < count && !holdsPoint; j++)
			{
				int other = polygon[j];
				if (other == polygon[(i + count - 1) % count] || other == polygon[i] || other == polygon[(i + 1) % count])
				{
					continue;
				}
				holdsPoint = InTriangle(_points[other], prev, corner, next);
			}
			if (!holdsPoint)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Clockwise: the polygon runs counter-clockwise, so its corner goes last.
	/// </summary>
	private static void AddTriangle(List<int> triangles, int prev, int corner, int next)
	{
		triangles.Add(prev);
		triangles.Add(next);
		triangles.Add(corner);
	}

	private static float Cross(Vector2 a, Vector2 b, Vector2 c)
	{
		return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
	}

	private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
	{
		return Cross(a, b, p) >= 0f && Cross(b, c, p) >= 0f && Cross(c, a, p) >= 0f;
	}
}

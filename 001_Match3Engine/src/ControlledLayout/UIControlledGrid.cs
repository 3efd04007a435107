/*
 * A grid that its owner controls: only the children that the owner adds (AddChild) are placed, in the
 * order added, row by row in cells of cellSize with spacing between them, columns to a row (the first
 * cell at the top left), when the owner asks (CalculateLayout); the grid's own size then fits them.
 * Clear forgets the children; ClearAndDestroyChilds destroys them too.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ControlledLayout
{
	[RequireComponent(typeof(RectTransform))]
	public class UIControlledGrid : MonoBehaviour, IWithLayout
	{
		public Vector2 cellSize = new Vector2(100f, 100f);

		public Vector2 spacing;

		public int columns = 1;

		public List<RectTransform> rectChildren = new List<RectTransform>();

		public void AddChild(RectTransform child)
		{
			if (child != null && !rectChildren.Contains(child))
			{
				rectChildren.Add(child);
			}
		}

		public void Clear()
		{
			rectChildren.Clear();
		}

		public void ClearAndDestroyChilds()
		{
			foreach (RectTransform child in rectChildren)
			{
				if (child != null)
				{
					Destroy(child.gameObject);
				}
			}
			Clear();
		}

		public void CalculateLayout()
		{
			rectChildren.RemoveAll(x => x == null);
			int perRow = Mathf.Max(1, columns);
			Vector2 step = cellSize + spacing;
			var topLeft = new Vector2(0f, 1f);
			for (int i = 0; i < rectChildren.Count; i++)
			{
				RectTransform child = rectChildren[i];
				child.anchorMin = topLeft;
				child.anchorMax = topLeft;
				child.pivot = topLeft;
				child.sizeDelta = cellSize;
				child.anchoredPosition = new Vector2(i % perRow * step.x, -(i / perRow) * step.y);
			}
			int rows = (rectChildren.Count + perRow - 1) / perRow;
			int used = Mathf.Min(rectChildren.Count, perRow);
			((RectTransform)transform).sizeDelta = new Vector2(used > 0 ? used * step.x - spacing.x : 0f, rows > 0 ? rows * step.y - spacing.y : 0f);
		}
	}
}

/*
 * UI mesh effect that tints vertices with a vertical gradient, from bottomColor at the lowest
 * vertex to topColor at the highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		// Also guarantees vertexList[0] exists for the min/max scan below.
		if (!IsActive() || helper.currentVertCount == 0)
			return;

		List<UIVertex> vertexList = new List<UIVertex>();
		helper.GetUIVertexStream(vertexList);

		// Get the shape
		var bottomY = vertexList[0].position.y;
		var topY = vertexList[0].position.y;
		// The triangle stream repeats shared vertices, which does not change the min and max y.
		for (int i = 1; i < vertexList.Count; i++)
		{
			float y = vertexList[i].position.y;
			if (y > topY)
				topY = y;
			else if (y < bottomY)
				bottomY = y;
		}

		var height = topY - bottomY;

		UIVertex vertexUI = new UIVertex();
		for (int i = 0; i < helper.currentVertCount; i++)
		{
			helper.PopulateUIVertex(ref vertexUI, i);
			// t is the vertex's height fraction: with bottomY 0 and topY 100, a vertex at y 25
			// gets t 0.25, a quarter of the way from bottomColor to topColor.
			vertexUI.color = Color32.Lerp(bottomColor, topColor, (vertexUI.position.y - bottomY) / height);
			helper.SetUIVertex(vertexUI, i);
		}
	}

	[ContextMenu("SwapColors")]
	public void SwapColors()
	{
		// Toggling enabled makes the graphic rebuild its mesh, so the swapped colors show at once.
		enabled = false;
		var color = topColor;
		topColor = bottomColor;
		bottomColor = color;
		enabled = true;
	}
}

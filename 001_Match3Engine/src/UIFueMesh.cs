/*
 * A mesh effect that moves fixed vertices of a sliced Image with no center fill onto four stored
 * corners. The corners are rebuilt as an axis-aligned box on every mesh modification.
 */
using UnityEngine;
using UnityEngine.UI;
 
[RequireComponent(typeof(Image))]
public class UIFueMesh : BaseMeshEffect {
	
	public Vector3[] corners = new Vector3[4];

	static int[,] indices = {
		{2,7,13},
		{6,11,16},
		{19,25,28},
		{14,21,24}
	};

    public override void ModifyMesh(VertexHelper vh)
    {
	    // Normalizes the corners in place to min and max. For example, (5,5), (5,15), (-3,15),
	    // (-3,5) become (-3,5), (-3,15), (5,15), (5,5).
	    Vector3 min = corners[0], max = corners[0];
	    for (int i = 0; i < corners.Length; i++)
	    {
		    min = Vector3.Min(min, corners[i]);
		    max = Vector3.Max(max, corners[i]);
	    }

	    corners[0] = min;
	    corners[1] = new Vector3(min.x, max.y);
	    corners[2] = max;
	    corners[3] = new Vector3(max.x, min.y);

	    UIVertex vertex = new UIVertex();
	    for (int cornerIndex = 0; cornerIndex < 4; cornerIndex++)
	    {
		    for (int vertexIndex = 0; vertexIndex < 3; vertexIndex++)
		    {
			    // Each corner overwrites only the position of its three listed vertex indices and
			    // keeps their other vertex data.
			    vh.PopulateUIVertex(ref vertex, indices[cornerIndex, vertexIndex]);
			    vertex.position = corners[cornerIndex];
			    vh.SetUIVertex(vertex, indices[cornerIndex, vertexIndex]);
		    }
	    }
    }

    protected override void OnEnable()
    {
	    base.OnEnable();
	    Image tmpImage = graphic as Image;
	    if (tmpImage)
	    {
		    tmpImage.type = Image.Type.Sliced;
		    tmpImage.fillCenter = false;
	    }
    }
	
	public void UpdateImage()
	{
		graphic.SetVerticesDirty();
	}
}

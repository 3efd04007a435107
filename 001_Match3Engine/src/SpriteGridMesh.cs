/*
 * Builds a flat mesh with one quad per set cell in CellMap, centred on the object, with UVs that
 * stretch one texture over the whole grid so each cell shows its own slice. Awake sizes the grid
 * and allocates CellMap; callers then set cells and call CreateMesh to rebuild. SetSprite binds
 * the sprite's texture and the sorting order.
 */
using UnityEngine;

public class SpriteGridMesh : MonoBehaviour
{
	public Vector2 CellSize;
	public int GridSizeX;
	public int GridSizeY;
	public Sprite sprite;
	public int sortingOrder;


	public bool[,] CellMap;
	public MeshFilter Mf;
	public MeshRenderer Mr;

	Vector2[] uv;
	Vector2 MeshSize;
	Mesh mesh;


	void Awake()
	{
		if(Mf==null)
		{
			Mf = GetComponent<MeshFilter>();
		}
		if(Mr==null)
		{
			Mr = GetComponent<MeshRenderer>();
		}
		GridSizeX = Mathf.Max(1,GridSizeX);
		GridSizeY = Mathf.Max(1,GridSizeY);

		MeshSize.x = GridSizeX*CellSize.x;
		MeshSize.y = GridSizeY*CellSize.y;

		CellMap = new bool[GridSizeX, GridSizeY];
	}

	public Vector2 GetOffsetInUnits(int x, int y)
	{
		Vector3 scale = this.transform.localScale;
		// Returns half the mesh size minus the cell centre, both scaled. With 3 cells of size 1
		// and scale 1, cell 0 gives 1.5 - 0.5 = 1, which is the negated cell centre in local
		// units.
		Vector2 meshScaled = new Vector2(MeshSize.x * 0.5f * scale.x, MeshSize.y * 0.5f * scale.y);
		Vector2 cellOffset = new Vector2((x*CellSize.x + (CellSize.x * 0.5f)) * scale.x, (y*CellSize.y + (CellSize.y * 0.5f)) * scale.y);
		Vector2 result = meshScaled - cellOffset;

		return result;
	}

	public void SetSprite(Sprite sprite)
	{
		Mr.material.SetTexture("_MainTex", sprite.texture);
		Mr.material.SetTextureOffset("_MainTex", new Vector2(sprite.textureRectOffset.x / sprite.texture.width, sprite.textureRectOffset.y / sprite.texture.height));
		Mr.sortingOrder = sortingOrder;
	}


	void OnDestroy()
	{
		if(mesh!=null)
			Destroy(mesh);
	}

	public void CreateMesh()
	{
		if(mesh==null)
		{
			Mf.mesh = mesh = new Mesh();
			mesh.name = "Grid mesh";
			// The mesh is created at runtime and kept out of the saved scene, so OnDestroy
			// destroys it explicitly.
			mesh.hideFlags = HideFlags.HideAndDontSave;
		}
		int quadCount  = 0;
		foreach(var v in CellMap)
		{
			if(v)
				quadCount++;
		}

		Vector3[] vertices = new Vector3[quadCount*4];
		int[] triangles = new int [quadCount*6];
		uv = new Vector2[quadCount*4];


		Vector3 offset = new Vector3(
			-MeshSize.x/2,
			-MeshSize.y/2,
			0f);

		int v_count = 0;
		int t_count = 0;

		for(int x=0; x<GridSizeX; x++)
		{
			for(int y=0; y<GridSizeY; y++)
			{
				if(!CellMap[x,y])
					continue;

				vertices[v_count + 0] = new Vector3(CellSize.x*x, 	CellSize.y*y, 	0f) + offset;
				vertices[v_count + 1] = new Vector3(CellSize.x*(x+1), CellSize.y*y, 0f) + offset;
				vertices[v_count + 2] = new Vector3(CellSize.x*x, 	CellSize.y*(y+1), 0f) + offset;
				vertices[v_count + 3] = new Vector3(CellSize.x*(x+1), CellSize.y*(y+1), 0f) + offset;

				triangles[t_count + 0] = v_count+0;
				// Both triangles share the 1-2 diagonal and use the same winding, so they face the
				// same way.
				triangles[t_count + 1] = v_count+2;
				triangles[t_count + 2] = v_count+1;
				triangles[t_count + 3] = v_count+2;
				triangles[t_count + 4] = v_count+3;
				triangles[t_count + 5] = v_count+1;

				// With GridSizeX 4, cell x = 1 covers u from 0.25 to 0.5.
				uv[v_count + 0] = new Vector2((float)(x-0)/GridSizeX, (float)(y-0)/GridSizeY);
				uv[v_count + 1] = new Vector2((float)(x+1)/GridSizeX, (float)(y-0)/GridSizeY);
				uv[v_count + 2] = new Vector2((float)(x-0)/GridSizeX, (float)(y+1)/GridSizeY);
				uv[v_count + 3] = new Vector2((float)(x+1)/GridSizeX, (float)(y+1)/GridSizeY);

				v_count += 4;
				t_count += 6;
			}
		}
		// Clearing first keeps the old triangle list from indexing past a new, shorter vertex
		// array.
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv= uv;
		mesh.RecalculateNormals();
	}
}

/*
 * Holds one grid cell for a grid search: its integer indices, world coordinates, integer F, G and
 * H costs, a parent link for rebuilding the path, and a heap slot.
 */
using UnityEngine;
public class Node
{
	public int x;
	public int y;
	public float yCoord;
	public float xCoord;
	public float zCoord;
	public int ID;
	public Node parent;
	public int F;
	public int H;
	public int G;
	public bool walkable = true;
	public int sortedIndex = -1;

  public Node(int indexX, int indexY, float height, int idValue, float xcoord, float zcoord, bool w, Node p = null)
	{
		x = indexX;
		y = indexY;
		yCoord = height;
		ID = idValue;	
		xCoord = xcoord;
		zCoord = zcoord;
    this.walkable = w;
		parent = p;
		F = 0;
		G = 0;
		H = 0;			
	}
}

/*
 * Editor tool that copies spriteR's object into colum by line clones under this object. Each clone
 * is offset by half the sprite's size in world units, less the overlap, so the copies step
 * diagonally. Clean destroys only the clones recorded in tmpObj by the last FillPlane call.
 */
using UnityEngine;

public class Fill : MonoBehaviour {

	public int line=1;
	public int colum=1;

	public SpriteRenderer spriteR;
	public int overLapX;
	public int overLapY;
	public bool ReverseAxisX;
	public bool ReverseAxisY;


	float x,y,z;

	int count;

	float stepX,stepY,stepZ;

	GameObject[] tmpObj;



	[ContextMenu("Fill")]
	void FillPlane()
	{
		// get offset
		GetAxis ();
		// step init
		stepX = 0;
		stepY = 0;
		stepZ = 0;
		z = 0.01f;
		// temp obj array init
		tmpObj=new GameObject[line * colum];
		// count init
		count=0;
		// Within a column, each clone moves by (+x, +y). Each new column starts from the previous
		// column's start moved by (-x, +y), which lays the clones out as a diamond-shaped grid.
		for (int i = 0; i < colum; i++) 
		{
			float tmpXStep = stepX;
			float tmpYStep = stepY;

			for(int j=0;j<=line-1;j++)
			{
				GameObject obj;
				Vector3 pos=new Vector3(spriteR.transform.position.x + tmpXStep,spriteR.transform.position.y + tmpYStep,spriteR.transform.position.z+stepZ);
				// instantiate obj
				obj=Instantiate(spriteR.gameObject,pos,Quaternion.identity) as GameObject;
				// set parent
				obj.transform.SetParent(this.gameObject.transform);
				obj.transform.eulerAngles=new Vector3(spriteR.transform.eulerAngles.x,spriteR.transform.eulerAngles.y,spriteR.transform.eulerAngles.z);
				// set name
				obj.name=spriteR.name+"_"+count;
				// add to temp gameobject array
				tmpObj[count]=obj;

				// steps
				tmpXStep+=x;
				tmpYStep+=y;
				// stepZ grows by 0.01 for every clone and is never reset between columns, so every
				// clone gets its own depth.
				stepZ+=z;
				count++;
			}
			stepY+=y;
			stepX-=x;
		}
	}

	[ContextMenu("Clean")]
	void Clean()
	{
		if (tmpObj == null)
			return;
		for (int i = 0; i < tmpObj.Length; i++) 
		{
			DestroyImmediate(tmpObj[i]);
		}
	}

	void GetAxis()
	{
		if (ReverseAxisX) {
			// The offset is half of (pixel size minus overlap) divided by pixelsPerUnit, and the
			// Reverse flags flip its sign. For example, a sprite 256 px wide with overLapX 0 at
			// 100 ppu gives x = 1.28.
			x = -((spriteR.sprite.rect.size.x-overLapX) / 2 / spriteR.sprite.pixelsPerUnit);
		}
		else
			x = ((spriteR.sprite.rect.size.x-overLapX) / 2 / spriteR.sprite.pixelsPerUnit);

		if (ReverseAxisY) 
		{
			y=-((spriteR.sprite.rect.size.y-overLapY) / 2 / spriteR.sprite.pixelsPerUnit);
		}
		else
			y= ((spriteR.sprite.rect.size.y-overLapY) / 2 / spriteR.sprite.pixelsPerUnit);

	}  
}

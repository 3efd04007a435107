/*
 * A location asset that puts a loaded sprite from spritePath on the SpriteRenderer of its own
 * object, along with a stored sorting layer, sorting order, flips and material.
 * FillFieldsBySpriteRenderer copies those settings from a renderer into the fields, and
 * FillSpriteRendererFields writes them back. PutObject assigns the sprite first and then the
 * settings, while ClearObject removes only the sprite.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class LocationSpriteAsset : BaseLocationAsset
{
	public string spritePath;
	public string sortingLayerName;
	public int sortingOrder;
	public bool flipX;
	public bool flipY;

	public Material material;

	public LocationSpriteAsset()
	{
	}

	public void FillFieldsBySpriteRenderer(SpriteRenderer sr)
	{
		sortingLayerName = sr.sortingLayerName;
		sortingOrder = sr.sortingOrder;
		flipX = sr.flipX;
		flipY = sr.flipY;
		material = sr.sharedMaterial;
	}

	public void FillSpriteRendererFields(SpriteRenderer sr)
	{
		sr.sortingLayerName = sortingLayerName;
		sr.sortingOrder = sortingOrder;
		sr.flipX = flipX;
		sr.flipY = flipY;
		// A null material leaves the renderer's current material in place.
		if (material != null)
		{
			sr.sharedMaterial = material;
		}
	}

	public override bool NeedLoad()
	{
		return true;
	}

	public override void PutObject(Object obj)
	{
		Sprite sprite = obj as Sprite;
		// Any object that is not a Sprite, null included, is logged with the path and ignored, so
		// the renderer stays unchanged.
		if (sprite == null)
		{
			Debug.LogError("sprite not found at path: " + spritePath, gameObject);
			return;
		}
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = sprite;
		FillSpriteRendererFields(spriteRenderer);
	}

	public override string GetFullPath()
	{
		return spritePath;
	}

	public override LoadAssetType GetLoadAssetType()
	{
		return LoadAssetType.Sprite;
	}

	public override void ClearObject()
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			spriteRenderer.sprite = null;
		}
	}
}

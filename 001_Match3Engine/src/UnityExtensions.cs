using UnityEngine;

public static class UnityExtensions
{
	public static bool Contains(this LayerMask mask, int layer)
	{
		return mask == (mask | (1 << layer));
	}

	// x >= minimum && x <= maximum in one call
	public static bool IsWithin(this float value, float minimum, float maximum)
        {
		return value >= minimum && value <= maximum;
        }
    
	/// <summary>
	/// Sets the alpha of the spriteRenderer.
	/// </summary>
	/// <param name="spriteRenderer">Sprite renderer.</param>
	/// <param name="alpha">Alpha value in range <0, 1>.</param>
	public static void SetAlpha(this SpriteRenderer spriteRenderer, float alpha)
	{
		var newColor = spriteRenderer.color;
		newColor.a = alpha;
		spriteRenderer.color = newColor;
	}
}

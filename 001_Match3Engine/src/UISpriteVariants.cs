/*
 * An image with several sprites to show: the roulette window switches it to the variant (the index) that
 * its roulette's animation settings name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpriteVariants : MonoBehaviour
{
	[SerializeField]
	private Image _image;
	[SerializeField]
	private Sprite[] _sprites;

	public void SwitchToVariant(int index)
	{
		if (_sprites != null && index >= 0 && index < _sprites.Length)
		{
			_image.sprite = _sprites[index];
		}
	}
}

/*
 * A historical photo in the journal (UIHistoricalPhotosContainer): one image for each of its
 * fragments, each at its point on the photo and shown once the player has the fragment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoricalPhoto : UIObject<HistoricalPhoto>, IPoolableObject
{
	[SerializeField]
	private Image _fragmentTemplate;

	[SerializeField]
	private Transform _fragmentsRoot;

	private readonly List<Image> _fragments = new List<Image>();

	public void UpdateImage()
	{
		while (_fragments.Count < Origin.fragments.Count)
		{
			_fragments.Add(Instantiate(_fragmentTemplate, _fragmentsRoot, false));
		}
		for (int i = 0; i < _fragments.Count; i++)
		{
			bool shown = i < Origin.fragments.Count && Origin.fragments[i].Unlocked;
			_fragments[i].gameObject.SetActive(shown);
			if (shown)
			{
				PhotoFragment fragment = Origin.fragments[i];
				_fragments[i].sprite = fragment.Sprite;
				_fragments[i].rectTransform.anchoredPosition = new Vector2(fragment.PointX, fragment.PointY);
			}
		}
	}

	public void Reset()
	{
	}

	public void InitPool()
	{
	}
}

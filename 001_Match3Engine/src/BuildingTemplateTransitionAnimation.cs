/*
 * A building's transition animation made from animation templates: each of its objects (cached
 * with its start state) is put back to the start and animated by every template. It lasts as long
 * as its longest template.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildingTemplateTransitionAnimation : BuildingTransitionAnimation
{
	public GameObject[] _gameObjects = new GameObject[0];

	[SerializeField]
	private ScriptableAnimation[] _templateAnimations = new ScriptableAnimation[0];

	[SerializeField]
	private CachedGameObject[] _cachedGameObjects = new CachedGameObject[0];

	public override float Duration
	{
		get { return _templateAnimations.Where(x => x != null).Select(x => x.CalculateDuration()).DefaultIfEmpty(0f).Max(); }
	}

	public CachedGameObject[] GetCachedGameObjects()
	{
		return _cachedGameObjects;
	}

	/// <summary>
	/// Caches the start state of each of its objects.
	/// </summary>
	public void CreateCachedGameObjects()
	{
		List<CachedGameObject> cached = new List<CachedGameObject>();
		for (int i = 0; i < _gameObjects.Length; i++)
		{
			CachedGameObject cgo = CachedGameObject.CreateCachedGameObject(_gameObjects[i]);
			if (cgo != null)
			{
				cgo.index = i;
				cached.Add(cgo);
			}
		}
		_cachedGameObjects = cached.ToArray();
	}

	/// <summary>
	/// Its objects become its children that show a sprite, in their order.
	/// </summary>
	public void FillOnlyWithSpriteRenderersForward()
	{
		_gameObjects = GetComponentsInChildren<SpriteRenderer>(true)
			.Where(x => x.gameObject != gameObject)
			.Select(x => x.gameObject)
			.ToArray();
	}

	public override void PlayAnimation()
	{
		gameObject.SetActive(true);
		if (_cachedGameObjects.Length == 0)
		{
			CreateCachedGameObjects();
		}
		foreach (CachedGameObject cgo in _cachedGameObjects)
		{
			if (cgo == null || cgo.gameObject == null)
			{
				continue;
			}
			foreach (ScriptableAnimation template in _templateAnimations)
			{
				if (template == null)
				{
					continue;
				}
				template.Reset(cgo);
				template.CreateAnimation(cgo, new ScriptableAnimationParams()).Play();
			}
		}
	}
}

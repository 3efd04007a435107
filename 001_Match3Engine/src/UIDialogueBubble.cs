/*
 * A speech bubble over a garden character: it follows the character at its dialogue offset, opens
 * to the side asked for, stays within the limits set for the bubbles, and hides by itself after its
 * show time. A text of a lower priority does not replace the one that a bubble still shows. Hidden,
 * it lets go of its character (slowly it shrinks first) and is free for the next one.
 */
using CharacterSystem;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UIDialogueBubble : UIMapAttachedElement
{
	public RectTransform bordersRectTransform;

	public RectTransform elementRectTransform;

	[SerializeField]
	private TMP_Text _text;

	[SerializeField]
	private float _showTime = 3f;

	[SerializeField]
	private float _hideTime = 0.2f;

	private readonly Vector3[] _borders = new Vector3[4];

	private int _priority;

	private float _hideAt;

	private Tween _hideTween;

	public BaseCharacter AttachedCharacter { get; private set; }

	public void Show(BaseCharacter character, string text, int priority, BubblePlacement bubblePlacement, bool isNewBubble)
	{
		if (!isNewBubble && AttachedCharacter != null && priority < _priority)
		{
			return;
		}
		if (_hideTween != null)
		{
			_hideTween.Kill();
			_hideTween = null;
		}
		AttachedCharacter = character;
		_priority = priority;
		_text.text = text;
		elementRectTransform.pivot = new Vector2(bubblePlacement == BubblePlacement.Left ? 1f : 0f, 0f);
		transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		SetTarget(character.transform, character.dialogueOffset);
		_hideAt = Time.time + _showTime;
	}

	public void Hide(bool immediately)
	{
		AttachedCharacter = null;
		if (!gameObject.activeSelf)
		{
			return;
		}
		if (immediately || _hideTime <= 0f)
		{
			gameObject.SetActive(false);
			return;
		}
		if (_hideTween == null)
		{
			_hideTween = transform.DOScale(Vector3.zero, _hideTime).OnComplete(() =>
			{
				_hideTween = null;
				gameObject.SetActive(false);
			});
		}
	}

	private void Update()
	{
		if (AttachedCharacter == null)
		{
			return;
		}
		if (!AttachedCharacter.gameObject.activeInHierarchy)
		{
			Hide(true);
		}
		else if (Time.time >= _hideAt)
		{
			Hide(false);
		}
	}

	protected override void UpdateState()
	{
		base.UpdateState();
		if (bordersRectTransform == null)
		{
			return;
		}
		bordersRectTransform.GetWorldCorners(_borders);
		Vector3 position = transform.position;
		position.x = Mathf.Clamp(position.x, _borders[0].x, _borders[2].x);
		position.y = Mathf.Clamp(position.y, _borders[0].y, _borders[2].y);
		transform.position = position;
	}
}

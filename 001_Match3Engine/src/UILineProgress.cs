/*
 * One platform of a line event's window (UILineEventWindow): its stretch of the line filled as far as
 * the player's levels go between its two check points (SetPosition, AnimatePosition: 0 to 1), the
 * label of the current level while the player stands on it, where the character stands on it
 * (CharacterRoot) and jumps to from it (JumpPosition), which way the character faces on it and jumps
 * from it, and hiding the platform once the character has left it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILineProgress : MonoBehaviour
{
	[SerializeField]
	private Image _fill;

	[SerializeField]
	private TMP_Text _currentLevelLabel;

	[SerializeField]
	private Transform _characterRoot;

	[SerializeField]
	private Transform _jumpPosition;

	[SerializeField]
	private CanvasGroup _canvasGroup;

	[SerializeField]
	private LineEventCharacterAnimationType _characterAnimationType;

	[SerializeField]
	private LineEventCharacterAnimationType _characterJumpType;

	public Transform CharacterRoot
	{
		get { return _characterRoot; }
	}

	public Transform JumpPosition
	{
		get { return _jumpPosition; }
	}

	public LineEventCharacterAnimationType CharacterAnimationType
	{
		get { return _characterAnimationType; }
	}

	public LineEventCharacterAnimationType CharacterJumpType
	{
		get { return _characterJumpType; }
	}

	public void SetPosition(float position)
	{
		_fill.fillAmount = Mathf.Clamp01(position);
	}

	public void AnimatePosition(float from, float to, float duration)
	{
		SetPosition(from);
		_fill.DOFillAmount(Mathf.Clamp01(to), duration);
	}

	public void UpdateCurrentLevelLabel(int level)
	{
		_currentLevelLabel.gameObject.SetActive(true);
		_currentLevelLabel.text = level.ToString();
	}

	public void HideCurrentLevelLabel()
	{
		_currentLevelLabel.gameObject.SetActive(false);
	}

	public void Hide(float duration)
	{
		_canvasGroup.DOFade(0f, duration);
	}
}

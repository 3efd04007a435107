/*
 * Shows a target level number on a reward row, records its original parent and local transform at
 * Start, and restores them in ResetTransform, also switching off its particles.
 */
using UnityEngine;
using TMPro;

public class UILineReward : MonoBehaviour {
	[SerializeField]
	private TMP_Text _textElement;
	[SerializeField]
	private RectTransform _tooltipPoint;
	[SerializeField]
	private GameObject _particles;

	private Transform _localParent;
	private Vector3 _localPosition;
	private Quaternion _localRotation;
	private Vector3 _localScale;
	
	public RectTransform GetTooltipPoint() {
		// Falls back to this object's own RectTransform when no tooltip point is assigned.
		return (_tooltipPoint != null) ? _tooltipPoint : transform as RectTransform;
	}

	private void Start() {
		_localParent = transform.parent;
		_localPosition = transform.localPosition;
		_localRotation = transform.localRotation;
		_localScale = transform.localScale;
	}

	public void PlayParticles() {
		if (_particles != null) {
			_particles.SetActive(true);
		}
	}

	public void ResetTransform() {
		// Before Start has run nothing was recorded, so the reset does nothing.
		if (_localParent == null) {
			return;
		}

		transform.SetParent(_localParent);
		transform.localPosition = _localPosition;
		transform.localRotation = _localRotation;
		transform.localScale = _localScale;
		transform.SetAsFirstSibling();

		if (_particles != null) {
			_particles.SetActive(false);
		}
	}

	public void SetData(int targetLevel) {
		_textElement.text = targetLevel.ToString();
	}
}

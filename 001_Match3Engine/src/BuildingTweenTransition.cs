/*
 * Transition that puts its object at an optional stored local position and rotation, resets the
 * chosen scale, color and visibility, then restarts its DOTween tweens by id.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingTweenTransition : BuildingTransitionAnimation
{
	public string startId;
	[SerializeField] private bool _resetLocalScale;
	[SerializeField] private bool _resetColor;
	[SerializeField] private bool _resetVisibility;
	
	[SerializeField] private bool cashT;
	[SerializeField] private Vector3 cashTransform;
	[SerializeField] private bool cashRb;
	[SerializeField] private Vector3 cashRotation;

	public override void PlayAnimation()
	{

		if (cashT)
		{
			gameObject.transform.localPosition = new Vector3(cashTransform.x, cashTransform.y,cashTransform.z);
		}

		if (cashRb)
		{
			gameObject.transform.localRotation = Quaternion.Euler(cashRotation.x, cashRotation.y, cashRotation.z);
		}

		gameObject.SetActive(true);

		if (_resetLocalScale)
			transform.localScale = Vector3.zero;

		if (_resetColor)
		{
			SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
			// White with zero alpha, so the sprite starts fully transparent.
			spriteRenderer.color = new Color(1,1,1,0);
		}

		if (_resetVisibility)
			gameObject.SetActive(false);
		else gameObject.SetActive(true);
		
		
		// Restarts the tweens on this object that have the given id, or the id "start" when none
		// is set; every reset above is applied before this restart.
		DOTween.Restart(gameObject, string.IsNullOrEmpty(startId) ? "start" : startId);
	}
}

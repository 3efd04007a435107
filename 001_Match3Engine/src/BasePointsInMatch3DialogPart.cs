/*
 * The panel of a special event's points shown over a match-3 level (a dialog part opened for the
 * event): it shows the points collected in the level (SetTPointsCount), and a collected chip's copy
 * flies to the counter (PlayChipAnim), which adds its points when it lands.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class BasePointsInMatch3DialogPart : BaseDialogEventDialog
{
	[SerializeField]
	private TMP_Text _pointsText;

	[SerializeField]
	private Transform _flyTarget;

	[SerializeField]
	private float _flyDuration = 0.7f;

	public int PointsCount { get; private set; }

	public void SetTPointsCount(int count)
	{
		PointsCount = count;
		_pointsText.text = count.ToString();
	}

	public void PlayChipAnim(GameObject flyChip, int points)
	{
		flyChip.transform.DOMove(_flyTarget.position, _flyDuration).OnComplete(() =>
		{
			Destroy(flyChip);
			SetTPointsCount(PointsCount + points);
		});
	}
}

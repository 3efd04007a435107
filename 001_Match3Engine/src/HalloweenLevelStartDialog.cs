/*
 * On open, builds the level-start view for the chosen goal. It instantiates the goal's Spine
 * prefab under the spine root, makes the bone follower track the goal's bone, places the count
 * text at the goal's offset and shows the saved points.
 */
using UnityEngine;
using UnityEngine.UI;

public class HalloweenLevelStartDialog : BaseDialogEventDialog<HalloweenEventItem>
{
	[SerializeField]
	private RectTransform _targetCountTRoot;

	[SerializeField]
	private TMPro.TextMeshProUGUI _targetCountT;

	[SerializeField]
	private Image _goalImage;

	[SerializeField]
	private RectTransform _spineRoot;

	[SerializeField]
	private Spine.Unity.BoneFollowerGraphic _boneFollower;

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		SetUI();
	}

	private void SetUI()
	{
		GameObject spine = Instantiate(_specialEvent.GetGoalSpine(), _spineRoot);
		_boneFollower.skeletonGraphic = spine.GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
		_boneFollower.boneName = _specialEvent.GetGoalSpineBoneId();
		_targetCountTRoot.anchoredPosition = _specialEvent.GetGoalSpineTextPos();
		_targetCountT.text = _specialEvent.GetCollectedPointsFromSave().ToString();
		// Moved to the last sibling so the follower draws above the newly added spine.
		_boneFollower.transform.SetAsLastSibling();
	}
}

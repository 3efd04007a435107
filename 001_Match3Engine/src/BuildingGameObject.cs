/*
 * The object that shows a building of the garden (named as the building): its skins (the one named shows, with the
 * building's state), the point its icons hang from, and the transition animations played when its
 * skin changes (those whose type, state and skins match). With its icons on, the building's icon
 * follows each change.
 */
using UnityEngine;

public class BuildingGameObject : MonoBehaviour
{
	public string buildingName;

	public Transform iconAttachPoint;

	public GameObject[] buildingSkins = new GameObject[0];

	public GameObject[] goTransitions = new GameObject[0];

	[SerializeField]
	protected bool _showIcons = true;

	private string _lastSkinName;

	public Building Parent
	{
		get { return GetComponentInParent<Building>(); }
	}

	public virtual void UpdateSkin(string skinName, BuildingTransitionType transitionType, string prevSkinName)
	{
		foreach (GameObject skin in buildingSkins)
		{
			if (skin == null)
			{
				continue;
			}
			bool isBuildingSkin = skinName.Equals(skin.name);
			skin.SetActive(isBuildingSkin);
			BuildingSkinGameObject skinState = isBuildingSkin ? skin.GetComponent<BuildingSkinGameObject>() : null;
			if (skinState != null)
			{
				skinState.UpdateByState(Parent.CurrentState);
			}
		}
		_lastSkinName = prevSkinName;
		if (transitionType != BuildingTransitionType.None)
		{
			AnimateBuildingTransition(transitionType, Parent.CurrentState, skinName);
		}
		if (_showIcons)
		{
			UpdateIcon();
		}
	}

	protected void AnimateBuildingTransition(BuildingTransitionType transitionType, Building.State state, string skinName)
	{
		foreach (GameObject go in goTransitions)
		{
			if (go == null)
			{
				continue;
			}
			foreach (BuildingTransitionAnimation animation in go.GetComponents<BuildingTransitionAnimation>())
			{
				if (animation.ShouldPlay(transitionType, state, skinName, _lastSkinName))
				{
					animation.PlayAnimation();
				}
			}
		}
		_lastSkinName = skinName;
	}

	protected void UpdateIcon()
	{
		if (!UIMainController.HasInstance)
		{
			return;
		}
		UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		if (window != null && window.iconsContainer != null && Parent != null)
		{
			window.iconsContainer.UpdateBuildingIcon(Parent);
		}
	}
}

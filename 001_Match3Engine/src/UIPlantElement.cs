/*
 * Garden list entry for a plant. Init loads the plant's sprite and scales it to fit a 280 by 320
 * box. UpdateImage switches between locked and active visuals, and the pour state picks which icon
 * and button show. The pour and reward buttons, wired in Awake, call the plantation controller and
 * then refresh the icons from the plant's new state. Between pours, Update fills the timer bar
 * from the plant's remaining time each frame. Selecting an icon inside a garden container
 * deselects the entry selected before.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlantElement : UILockedObject, IInformative
{
	public GameObject NeedPourIcon;

	public GameObject GetRewardIcon;

	public GameObject BetweenPourIcon;

	public Button GetRewardButton;

	public Button PourPlantButton;

	public Image TimerLineImage;

	public GameObject CurrentSeedCountT;

	public GameObject[] SeedCircles;

	public void Init()
	{
		PlantElement plantElement = (PlantElement)base.Origin;
		base.PhotoImage.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("uibundle", plantElement.SpriteName);
		base.PhotoImage.SetNativeSize();
		// Dividing by the larger ratio fits the box: a native 560 by 480 sprite gives ratios 2 and
		// 1.5, so it becomes 280 by 240. A smaller sprite is enlarged, so 140 by 160 gives ratios
		// 0.5 and 0.5 and becomes 280 by 320.
		base.PhotoImage.rectTransform.sizeDelta /= CalculateScaleCoef(base.PhotoImage.rectTransform, 280, 320);
	}

	private float CalculateScaleCoef(RectTransform tex, int maxX, int maxY)
	{
		float num = tex.sizeDelta.x / (float)maxX;
		float num2 = tex.sizeDelta.y / (float)maxY;
		// Returns the larger of the width and height ratios so that neither dimension exceeds its
		// maximum.
		return (!(num >= num2)) ? num2 : num;
	}

	public override void UpdateImage()
	{
		PlantElement plantElement = base.Origin as PlantElement;
		if (!base.Origin.Locked)
		{
			base.ActiveSprite.SetActive(true);
			base.LockedSprite.SetActive(false);
			// Progress icons are refreshed only when unlocked; a locked element leaves them as
			// they were.
			ShowProgressIcon(plantElement.currentPourState);
			textElement.gameObject.SetActive(true);
			textElementWhenLocked.gameObject.SetActive(false);
		}
		else
		{
			base.LockedSprite.SetActive(true);
			base.ActiveSprite.SetActive(false);
			textElement.gameObject.SetActive(false);
			textElementWhenLocked.gameObject.SetActive(true);
		}
		SetBottomTextValue();
	}

	public override void Awake()
	{
		base.Awake();
		GetRewardButton.onClick.AddListener(OnButtonTakeRewardClick);
		PourPlantButton.onClick.AddListener(OnButtonPourPlantClick);
	}

	public void Update()
	{
		PlantElement plantElement = base.Origin as PlantElement;
		if (plantElement != null && plantElement.currentPourState == PlantElement.PlantPourStatus.BetweenPour)
		{
			// The value is assigned to the fill directly, and Image clamps fill amounts to the
			// range 0 to 1.
			TimerLineImage.fillAmount = plantElement.remainingTimeForNextPour;
		}
	}

	private void ShowProgressIcon(PlantElement.PlantPourStatus state)
	{
		// A state not listed here leaves all icons and buttons unchanged.
		switch (state)
		{
		case PlantElement.PlantPourStatus.BetweenPour:
			NeedPourIcon.SetActive(false);
			GetRewardIcon.SetActive(false);
			BetweenPourIcon.SetActive(true);
			PourPlantButton.gameObject.SetActive(false);
			GetRewardButton.gameObject.SetActive(false);
			break;
		case PlantElement.PlantPourStatus.NeedWater:
			NeedPourIcon.SetActive(true);
			GetRewardIcon.SetActive(false);
			BetweenPourIcon.SetActive(false);
			PourPlantButton.gameObject.SetActive(true);
			GetRewardButton.gameObject.SetActive(false);
			break;
		case PlantElement.PlantPourStatus.GetReward:
			GetRewardIcon.SetActive(true);
			NeedPourIcon.SetActive(false);
			BetweenPourIcon.SetActive(false);
			PourPlantButton.gameObject.SetActive(false);
			GetRewardButton.gameObject.SetActive(true);
			break;
		}
	}

	public void SetBottomTextValue()
	{
		// The label key is "MyGarden." followed by the element id, read from the Journal category.
		textElement.text = Language.Get("MyGarden." + base.Origin.Id, "Journal");
	}

	public void OnButtonPourPlantClick()
	{
		PlantElement plantElement = base.Origin as PlantElement;
		if (plantElement != null)
		{
			// The plantation is looked up by the same id as the element, then the icons are
			// redrawn from the state the pour left.
			MonoSingleton<GameController>.Instance.Plantation.PourPlantation(plantElement, MonoSingleton<GameController>.Instance.Plantation.GetPlantationById(base.Origin.Id));
			ShowProgressIcon(plantElement.currentPourState);
		}
	}

	private void OnButtonTakeRewardClick()
	{
		PlantElement plantElement = base.Origin as PlantElement;
		if (plantElement != null)
		{
			MonoSingleton<GameController>.Instance.Plantation.TakeReward(plantElement, MonoSingleton<GameController>.Instance.Plantation.GetPlantationById(base.Origin.Id));
			ShowProgressIcon(plantElement.currentPourState);
		}
	}

	public override void OnIconSkinClick()
	{
		UIGardenContainer uIGardenContainer = ParentContainer as UIGardenContainer;
		if (uIGardenContainer != null)
		{
			// The previous selection is switched off before this one is recorded; outside a garden
			// container the element is still switched on.
			if (uIGardenContainer.selectedPlantElement != null)
			{
				uIGardenContainer.selectedPlantElement.SetState(false);
			}
			uIGardenContainer.selectedPlantElement = this;
		}
		SetState(true);
	}

	public string GetInformationID()
	{
		return base.Origin.Id;
	}
}

/*
 * Drives the garden plantations. Init finds every Plantation in the scene and refreshes each one:
 * it binds an unlocked plant, enables per-frame timer updates, recomputes the watering state and
 * sets the growth visuals. It then turns pending reward counts into boosters shown in a popup.
 * Plant state lives in PlantElement objects from MagicBox and is saved there after each change.
 * Watering and reward collection refuse to run without reliable server time. Each Plantation's
 * Update calls UpdateTimer, which refreshes the plantation once the wait between waterings is
 * over.
 */
using Assets.Scripts.Cutscene;
using Assets.Scripts.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 * The garden's plantation (GameController.Plantation): each plantation of the garden shows its plant
 * (PlantElement) once the story unlocks it; a plant asks for water after its time between pours, is
 * watered by the server's clock and, watered its count of times, is harvested for its coins (the
 * garden reward window); its state is kept in the saves by the magic box.
 */
public class PlantationController : IGameUnit
{
	/// <summary>
	/// Skin step given to the plantation's building when it is not yet built.
	/// </summary>
	private const string FINAL_SKIN_NAME = "final";

	private const string GARDEN_REWARD_WINDOW = "GardenRewardWindow";

	private const string PLANT_FRUIT_TREE = "FruitTree";
	private const string PLANT_WATERMELON = "Watermelon";
	private const string PLANT_PUMPKIN    = "Pumpkin";

	/// <summary>
	/// Stays null until Init runs, so GetPlantationById and RefreshPlantations need Init first.
	/// </summary>
	private Plantation[] _plantations;

	public void OnGameReset()
	{
	}

	public void OnGameStart()
	{
	}

	public void OnLevelChanged(string levelName)
	{
	}

	public void OnGameEvent(GameEventArgs args)
	{
	}

	public void Init()
	{
		_plantations = Object.FindObjectsOfType<Plantation>();

		RefreshPlantations();

		ProcessCurrentUserRewards();
	}

	/// <summary>
	/// Only an unlocked plant is bound. Setting plCont and enabling updates lets the plantation
	/// call UpdateTimer on this controller every frame.
	/// </summary>
	public void RefreshPlantation(Plantation plantation)
	{
		if(plantation == null || string.IsNullOrEmpty(plantation.id))
		{
			Debug.LogError("Fix plantation, please!");
			return;
		}

		var plant = GameController.Instance.MagicBox.GetPlantElementByName(plantation.id);
		if(plant != null && !plant.Locked)
		{
			plantation.plantElement = plant;
			plantation.plCont = this;
			plantation.EnableUpdate(true);
			ProcessCurrentUserCompability(plantation);
			RecalculateTimer(plant);
			RefreshPlantationIcon(plant.currentPourState, plantation);
			ChangeGrowingStateByPourCount(plant, plantation);
		}
	}

	/// <summary>
	/// Makes sure a plantation with an unlocked plant has its building moved to the final skin.
	/// </summary>
	private void ProcessCurrentUserCompability(Plantation plantation)
	{
		var building = GameController.Instance.Locations.GetBuildingByName(plantation.buildingName);
		if(building != null && building.CurrentState != Building.State.Built)
		{
			building.StepProgress(FINAL_SKIN_NAME);
		}
	}

	/// <summary>
	/// Does nothing when the sum of pending rewards is zero. Otherwise the popup is queued, even if
	/// no booster was crafted, for example because the plants holding rewards are locked.
	/// </summary>
	private void ProcessCurrentUserRewards()
	{
		int totalRewardsCount = 0;

		foreach( var plant in GameController.Instance.MagicBox.GetAllPlantElements())
		{
			totalRewardsCount += plant.currentRewardCount;
		}

		if(totalRewardsCount <= 0)
		{
			return;
		}

		// Paired by index with boosterTypes: fruit tree with MixAndDouble, pumpkin with
		// TripleAndDouble, watermelon with DoubleIcecream. Watermelon comes last because the first
		// two crafts also consume watermelon rewards.
		var plantsNames = new List<string>
		{
			PLANT_FRUIT_TREE,
			PLANT_PUMPKIN,
			PLANT_WATERMELON,
		};

		var boosterTypes = new List<BoosterType>
		{
			BoosterType.MixAndDouble,
			BoosterType.TripleAndDouble,
			BoosterType.DoubleIcecream,
		};

		var totalRewards = new List<BaseReward>();

		for(int i = 0; i < plantsNames.Count; i++)
		{
			var plant = GameController.Instance.MagicBox.GetPlantElementByName(plantsNames[i]);
			if(plant != null && !plant.Locked)
			{
				if(plant.currentRewardCount > 0)
				{
					// Example: fruit tree 2, pumpkin 1, watermelon 4. The loop crafts 2
					// MixAndDouble (watermelon drops to 2), then 1 TripleAndDouble (watermelon
					// drops to 1), then 1 DoubleIcecream.
					var createdBooster = CraftBooster(boosterTypes[i], plant, plant.currentRewardCount);
					if(createdBooster != null)
					{
						totalRewards.Add(createdBooster);
					}
				}
			}
		}

		GameController.Instance.GardenSceneGameEventsQueue.Enqueue(
			new ShowPopupGameEvent<UICraftedBoostersPopUp>(
				"CraftedBoosters",
				p =>
				{
					p.SetData(totalRewards);
					p.OpenWindow();
				},
				GameEventsPriority.High,
				string.Empty
			)
		);
	}

	/// <summary>
	/// Removes rewardCount from the plant and returns a booster reward of that size. The first two
	/// types also take the same count from the watermelon, clamped at zero. Any other type returns
	/// null.
	/// </summary>
	private BaseReward CraftBooster(BoosterType boosterType, PlantElement plant, int rewardCount)
	{
		switch(boosterType)
		{
			case BoosterType.MixAndDouble:
			{
				var watermelon = GameController.Instance.MagicBox.GetPlantElementByName(PLANT_WATERMELON);
				plant.currentRewardCount -= rewardCount;
				watermelon.currentRewardCount -= rewardCount;
				watermelon.currentRewardCount = Mathf.Clamp(watermelon.currentRewardCount, 0, int.MaxValue);
				return BaseReward.CreateRewardByType(RewardType.BoosterMixAndDouble, rewardCount);
			}

			case BoosterType.TripleAndDouble: // pumpkin
			{
				var watermelon = GameController.Instance.MagicBox.GetPlantElementByName(PLANT_WATERMELON);
				plant.currentRewardCount -= rewardCount;
				watermelon.currentRewardCount -= rewardCount;
				watermelon.currentRewardCount = Mathf.Clamp(watermelon.currentRewardCount, 0, int.MaxValue);
				return BaseReward.CreateRewardByType(RewardType.BoosterTripleAndDouble, rewardCount);
			}

			case BoosterType.DoubleIcecream:
			{
				plant.currentRewardCount -= rewardCount;
				return BaseReward.CreateRewardByType(RewardType.BoosterDoubleIcecream, rewardCount);
			}
		}

		return null;
	}

	/// <summary>
	/// Returns null when no plantation has the id. SingleOrDefault throws if two plantations share
	/// it.
	/// </summary>
	public Plantation GetPlantationById(string id)
	{
		return _plantations.SingleOrDefault(x => x.id == id);
	}

	/// <summary>
	/// Without reliable server time it opens the lost-connection dialog and changes nothing.
	/// Otherwise it records the pour time, counts the pour and saves. It then waits through the
	/// coroutine before updating the growth visuals.
	/// </summary>
	public void PourPlantation(PlantElement plant, Plantation plantation)
	{
		GameServerTimerResult gameServerTimerResult = GameServer.Instance.GetServerTime();
		if(gameServerTimerResult.status != GameServerTimerStatus.Reliable)
		{
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null, TypeMessage.ActionRequireNetwork);
			return;
		}
		plant.lastPourTime = gameServerTimerResult.value;
		plant.currentPourCount++;
		// Reaching pourCount makes the plant ready for its reward; otherwise it waits for the next
		// watering.
		plant.currentPourState = plant.currentPourCount >= plant.pourCount ? PlantElement.PlantPourStatus.GetReward : PlantElement.PlantPourStatus.BetweenPour;
		GameController.Instance.MagicBox.Save();

		RefreshPlantationIcon(plant.currentPourState, plantation);
		Debug.LogError("MAGIC BOX HAS BEEN DISABLED");
		StartQuestWhenPour(plant);
		plantation.StartCoroutine(ChangeGrowingState(plant, plantation));
	}

	/// <summary>
	/// Example: pourStep 3 and pourCount 6 give None at 0 pours, Start at 1–2, Growing at 3–5 and
	/// Finishing at 6 or more.
	/// </summary>
	public void ChangeGrowingStateByPourCount(PlantElement plant, Plantation plantation)
	{
		if(plant.currentPourCount == 0)
		{
			plantation.GrowingState = Plantation.PlantationGrowingState.None;
			ChangePlantsGrowingState(plant, plantation);
		}
		else if(plant.currentPourCount < plant.pourStep)
		{
			plantation.GrowingState = Plantation.PlantationGrowingState.Start;
			ChangePlantsGrowingState(plant, plantation);
		}
		else if(plant.currentPourCount < plant.pourCount)
		{
			plantation.GrowingState = Plantation.PlantationGrowingState.Growing;
			ChangePlantsGrowingState(plant, plantation);
		}
		else if(plant.currentPourCount >= plant.pourCount)
		{
			plantation.GrowingState = Plantation.PlantationGrowingState.Finishing;
			ChangePlantsGrowingState(plant, plantation);
		}
	}

	/// <summary>
	/// The seed level is clamped to the plants array and written back, so CurrentSeedCount never
	/// exceeds the number of plant visuals.
	/// </summary>
	public void ChangePlantsGrowingState(PlantElement plant, Plantation plantation)
	{
		int growingState = (int)plantation.GrowingState;

		var plants = plantation.plants;

		plant.currentSeedLevel = Mathf.Clamp(plant.currentSeedLevel, 0, plants.Length - 1);
		// None shows stage 0 on every plant. Other states show stage growingState - 1 (Start 0,
		// Growing 1, Finishing 2), but only on the first CurrentSeedCount plants.
		if(growingState == 0)
		{
			for(int i = 0; i < plants.Length; i++)
			{
				plants[i].ChangeGrowingState(growingState);
			}
		}
		else
		{
			for(int i = 0; i < plant.CurrentSeedCount; i++)
			{
				plants[i].ChangeGrowingState(growingState - 1);
			}
		}
	}

	/// <summary>
	/// Uses server time without checking its reliability. GetReward overrides NeedWater, which
	/// overrides BetweenPour. Example: last pour 1000, wait 600, now 1700 gives NeedWater.
	/// </summary>
	public void RecalculateTimer(PlantElement plant)
	{
		int currentTimstamp = GameServer.Instance.GetServerTime().value;
		plant.currentPourState = PlantElement.PlantPourStatus.BetweenPour;
		// A pour time in the future is pulled back to now, so the wait restarts from the current
		// time.
		if(plant.lastPourTime > currentTimstamp)
		{
			plant.lastPourTime = currentTimstamp;
		}
		if(plant.lastPourTime + plant.timeBetweenPour <= currentTimstamp)
		{
			plant.currentPourState = PlantElement.PlantPourStatus.NeedWater;
		}
		if(plant.currentPourCount >= plant.pourCount)
		{
			plant.currentPourState = PlantElement.PlantPourStatus.GetReward;
		}
	}

	/// <summary>
	/// Example: rewardCount 50 with seed level 2 pays 50 × 3 = 150 coins. The coins are granted at
	/// once, but the pour count is reset and saved only when the popup's callback runs.
	/// </summary>
	public void TakeReward(PlantElement plant, Plantation plantation)
	{
		GameServerTimerResult gameServerTimerResult = GameServer.Instance.GetServerTime();
		if(gameServerTimerResult.status != GameServerTimerStatus.Reliable)
		{
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null, TypeMessage.ActionRequireNetwork);
			return;
		}
		UIGardenRewardWindow uIGardenRewardWindow = UIMainController.Instance.GetWindow<UIGardenRewardWindow>(GARDEN_REWARD_WINDOW);
		int reward = plant.rewardCount * plant.CurrentSeedCount;
		BaseReward baseReward = BaseReward.CreateRewardByType(RewardType.Coins, reward);
		uIGardenRewardWindow.SetData(baseReward);
		baseReward.ReceiveReward(new RecieveRewardData
		{
			dontRefreshUI = true
		});
		uIGardenRewardWindow.OpenPopup(delegate
		{
			plant.currentPourCount = 0;
			GameController.Instance.MagicBox.Save();
			// With the count back at 0, the refresh shows None visuals. The state may turn
			// straight to NeedWater, because lastPourTime is left as it was.
			RefreshPlantation(plantation);
			UIMainController.Instance.NotifyActiveWindows(new UIEventsPlantArgs
			{
				eventType = UIEventType.PlantIconUpdated,
				plantElement = plant
			});
		});
	}

	/// <summary>
	/// Runs only while no action is running, the plant is unlocked and it is waiting between
	/// waterings.
	/// </summary>
	public void UpdateTimer(PlantElement plant)
	{
		if(!ActionManager.Instance.IsRunning && plant != null && !plant.Locked && PlantElement.PlantPourStatus.BetweenPour == plant.currentPourState)
		{
			int remaingTime = GetRemainingTime(plant);
			// Progress of the wait, clamped to 0.05–1. Example: wait 600 with 150 remaining gives
			// 0.75.
			float result = 1f - (float)remaingTime / (float)plant.timeBetweenPour;
			result = Mathf.Clamp(result, 0.05f, 1f);
			plant.remainingTimeForNextPour = result;
			// At full progress the refresh recalculates the state to NeedWater, which stops later
			// frames from passing the check above.
			if(Mathf.Approximately(result, 1f))
			{
				RefreshPlantation(GetPlantationById(plant.Id));
				UIMainController.Instance.NotifyActiveWindows(new UIEventsPlantArgs
				{
					eventType = UIEventType.PlantIconUpdated,
					plantElement = plant
				});
			}
		}
	}

	/// <summary>
	/// Time left until the next watering, never below zero.
	/// </summary>
	public int GetRemainingTime(PlantElement plant)
	{
		GameServerTimerResult serverTime = GameServer.Instance.GetServerTime();
		int value = serverTime.value;
		int remainingTime = plant.lastPourTime + plant.timeBetweenPour - value;
		return (remainingTime <= 0) ? 0 : remainingTime;
	}

	/// <summary>
	/// Unlocks and saves the plant but does not refresh its plantation.
	/// </summary>
	public void UnlockPlantation(PlantElement plant)
	{
		if(plant == null)
		{
			return;
		}
		plant.Locked = false;
		GameController.Instance.MagicBox.Save();
	}

	public void RefreshPlantationIcon(PlantElement.PlantPourStatus state, Plantation plantation)
	{
		Debug.LogError("RefreshPlantationIcon IS DEPRECATED!");
	}


	public UIPlantationIconsContainer PlantationIconsContainer
	{
		get
		{
			// Returns null while there is no UIMainController instance.
			if(!UIMainController.HasInstance)
			{
				return null;
			}

			return UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").plantationIconsContainer;
		}
	}

	/// <summary>
	/// The seed level is not capped here; ChangePlantsGrowingState clamps it to the plant count.
	/// </summary>
	public void AddSeedToPlantation(string plantName)
	{
		PlantElement plantElementByName = GameController.Instance.MagicBox.GetPlantElementByName(plantName);
		if(plantElementByName != null)
		{
			plantElementByName.currentSeedLevel++;
			GameController.Instance.MagicBox.Save();
		}
	}

	public bool CheckIfOnePlantationActive()
	{
		foreach(PlantElement allPlantElement in GameController.Instance.MagicBox.GetAllPlantElements())
		{
			if(allPlantElement != null && !allPlantElement.Locked)
			{
				return true;
			}
		}
		return false;
	}

	public void RefreshPlantations()
	{
		for(int i = 0; i < this._plantations.Length; i++)
		{
			this.RefreshPlantation(this._plantations[i]);
		}
	}

	/// <summary>
	/// Asks the named character to run the plant's quest action; does nothing if that character is
	/// not found.
	/// </summary>
	public void StartQuestWhenPour(PlantElement plant)
	{
		CharacterSystem.BaseCharacter characterByName = GameController.Instance.Characters.GetCharacterByName("Alice");
		if(characterByName != null)
		{
			characterByName.CharacterAI.RunRandomSpecialAction(plant.questToStartId, true);
		}
	}

	/// <summary>
	/// Waits one second, then one frame at a time until no cutscene is open, and only then updates
	/// the growth visuals.
	/// </summary>
	private IEnumerator ChangeGrowingState(PlantElement plant, Plantation plantation)
	{
		yield return new WaitForSeconds(1.0f);
		
		while(ActionManager.Instance.IsCutSceneOpen)
		{
			yield return 0;
		}

		ChangeGrowingStateByPourCount(plant, plantation);
	}
}

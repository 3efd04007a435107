/*
 * The magic box (the garden's shop catalogue): its lots (ShopElement), one a shop data asset
 * (UIShopElementData) under Resources/MagicBox, made as the kind of lot that their data names (a
 * building or its skin, a pet or an animal's skin), found by id, by the object they customise or by
 * their skin; and the plantation's plants (PlantElement), one a plant data asset of MyGardenPlantsData.
 * The lots' states are kept in the saves' collection block (SavesData.CB, by each lot's save id), the
 * plants' in the saves' garden list (SavesData.MG, by the plant's id): read at the start, written by
 * Save.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

public class MagicBoxController
{
	private const string SHOP_DATA_PATH = "MagicBox";

	private readonly List<ShopElement> _shopElements = new List<ShopElement>();

	private readonly List<PlantElement> _plantElements = new List<PlantElement>();

	public MagicBoxController()
	{
		foreach (UIShopElementData data in Resources.LoadAll<UIShopElementData>(SHOP_DATA_PATH))
		{
			_shopElements.Add(CreateLot(data));
		}
		MyGardenPlantsData plants = Resources.Load<MyGardenPlantsData>(typeof(MyGardenPlantsData).Name);
		if (plants != null && plants.plants != null)
		{
			foreach (PlantElementData data in plants.plants)
			{
				_plantElements.Add(new PlantElement(data));
			}
		}
		ApplySaves(MonoSingleton<StorageController>.Instance.SavesData);
	}

	private static ShopElement CreateLot(UIShopElementData data)
	{
		switch (data.shopElementType)
		{
		case ShopElementType.Building:
			return new BuildingCollectionElement(data);
		case ShopElementType.BuildingSkin:
			return new BuildingSkinCollectionElement(data);
		case ShopElementType.Pet:
			return new AnimalCollectionElement(data);
		case ShopElementType.PetSkin:
		case ShopElementType.CharacterSkin:
			return new AnimalSkinCollectionElement(data);
		default:
			return new ShopElement(data);
		}
	}

	private void ApplySaves(SavesData saves)
	{
		foreach (CollectionItemSave item in saves.CB.Items)
		{
			ShopElement lot = _shopElements.Find(x => x.SaveId == item.SaveId);
			if (lot != null)
			{
				lot.Locked = item.Locked;
				lot.CanBuy = item.IsAvailable;
			}
		}
		foreach (MyGardenSaveItem item in saves.MG)
		{
			PlantElement plant = GetPlantElementByName(item.Id);
			if (plant != null)
			{
				plant.Locked = item.Locked;
				plant.currentPourCount = item.CurrentPourCount;
				plant.currentSeedLevel = item.CurrentSeedLevel;
				plant.lastPourTime = item.LastPourTime;
				plant.currentRewardCount = item.CurrentRewardCount;
			}
		}
	}

	/// <summary>
	/// Writes the lots' and the plants' states into the saves and saves them.
	/// </summary>
	public void Save()
	{
		StorageController storage = MonoSingleton<StorageController>.Instance;
		foreach (ShopElement lot in _shopElements)
		{
			CollectionItemSave item = storage.SavesData.CB.GetOrCreate(lot.SaveId);
			item.Locked = lot.Locked;
			item.IsAvailable = lot.CanBuy;
		}
		foreach (PlantElement plant in _plantElements)
		{
			MyGardenSaveItem item = storage.SavesData.MG.Find(x => x.Id == plant.Id);
			if (item == null)
			{
				item = new MyGardenSaveItem { Id = plant.Id };
				storage.SavesData.MG.Add(item);
			}
			item.Locked = plant.Locked;
			item.IsAvailable = !plant.Locked;
			item.CurrentPourCount = plant.currentPourCount;
			item.CurrentSeedLevel = plant.currentSeedLevel;
			item.LastPourTime = plant.lastPourTime;
			item.CurrentRewardCount = plant.currentRewardCount;
		}
		storage.SaveAll();
	}

	/// <summary>
	/// The lot with that id; null where the catalogue has none.
	/// </summary>
	public ShopElement GetShopElementById(string id)
	{
		return _shopElements.Find(x => x.Id == id);
	}

	/// <summary>
	/// The wardrobe's category that lists the lot of that id: its kind; null for an unknown id.
	/// </summary>
	public string GetCategoryById(string id)
	{
		ShopElement shopElement = GetShopElementById(id);
		return shopElement != null ? shopElement.shopElementType.ToString() : null;
	}

	public List<ShopElement> GetAllShopElements()
	{
		return _shopElements;
	}

	/// <summary>
	/// The lot of the building or pet of that name (not a skin's).
	/// </summary>
	public ShopElement GetObjectLotByName(string elementName)
	{
		return _shopElements.Find(x => x.ElementName == elementName && (x.shopElementType == ShopElementType.Building || x.shopElementType == ShopElementType.Pet));
	}

	public ShopElement GetShopElementForBuildingSkin(string buildingName, string skinName)
	{
		return _shopElements.Find(x => x is BuildingCollectionElementBase && x.ElementName == buildingName && x.SkinId == skinName);
	}

	public AnimalCollectionElement GetPetAnimalByName(string petName)
	{
		return _shopElements.OfType<AnimalCollectionElement>().FirstOrDefault(x => x.ElementName == petName);
	}

	public AnimalSkinCollectionElement GetCharacterSkinById(string skinId)
	{
		return GetAnimalSkin(ShopElementType.CharacterSkin, skinId);
	}

	public AnimalSkinCollectionElement GetPetSkinById(string skinId)
	{
		return GetAnimalSkin(ShopElementType.PetSkin, skinId);
	}

	private AnimalSkinCollectionElement GetAnimalSkin(ShopElementType type, string skinId)
	{
		return _shopElements.OfType<AnimalSkinCollectionElement>().FirstOrDefault(x => x.shopElementType == type && x.SkinId == skinId);
	}

	public IEnumerable<AnimalSkinCollectionElement> GetPetSkins(string petName)
	{
		return _shopElements.OfType<AnimalSkinCollectionElement>().Where(x => x.ElementName == petName && x.shopElementType == ShopElementType.PetSkin);
	}

	/// <summary>
	/// The skins of the character or pet of that name that the player owns.
	/// </summary>
	public IEnumerable<AnimalSkinCollectionElement> GetUnlockedSkins(string elementName)
	{
		return _shopElements.OfType<AnimalSkinCollectionElement>().Where(x => x.ElementName == elementName && !x.Locked);
	}

	/// <summary>
	/// The plant of that id (the plantation's id); null where there is none.
	/// </summary>
	public PlantElement GetPlantElementByName(string plantName)
	{
		return _plantElements.Find(x => x.Id == plantName);
	}

	public List<PlantElement> GetAllPlantElements()
	{
		return _plantElements;
	}
}

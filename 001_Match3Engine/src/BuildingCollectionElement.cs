/// <summary>
/// Turns the named building on and off for the collection. Enabling makes it customizable and
/// grants its default customization skin for free; disabling resets it to defaults. The building is
/// looked up by element name on each call.
/// </summary>
internal class BuildingCollectionElement : BuildingCollectionElementBase
{
	public BuildingCollectionElement(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}

	public override void EnableObject()
	{
		Building buildingByName = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(base.ElementName);
		buildingByName.MakeCustomizeable();
		buildingByName.GetFreeCustomization(buildingByName.GetDefaultCustomizeSkin());
	}

	public override void DisableObject()
	{
		Building buildingByName = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(base.ElementName);
		buildingByName.SetDefault();
	}
}

/// <summary>
/// Concrete building skin element using the base behavior unchanged.
/// </summary>
public class BuildingSkinCollectionElement : BuildingCollectionElementBase
{
	public BuildingSkinCollectionElement(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}
}

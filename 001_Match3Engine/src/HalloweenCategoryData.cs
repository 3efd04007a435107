/// <summary>
/// Shop category typed to UIShopElementData, adding no members.
/// </summary>
public class HalloweenCategoryData : BaseShopCategoryData<UIShopElementData>
{
}

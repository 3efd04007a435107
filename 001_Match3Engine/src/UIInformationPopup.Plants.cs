/*
 * The information popup's text for a plant of the plantation: its pours, the hours between them and
 * its reward (the rest of the popup stands in UIInformationPopup.cs).
 */
public partial class UIInformationPopup
{
    partial void SetPlantationText(string textKey, string contentId)
    {
        PlantElement _plant = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName(contentId);

        if (_plant != null)
        {
            textMesh.text = string.Format(Language.Get(textKey, "Journal"), _plant.pourCount, (_plant.timeBetweenPour / 3600), _plant.rewardCount);
        }
    }
}

/*
 * Shows an information popup whose title and body come from a UIInformationData asset in the
 * settings bundle, looked up by content ID. While open, it hides the button that opened it and
 * shows that button again on close.
 */
using UnityEngine;
using TMPro;

public class UIInformationPopup : UIPopupWindow
{
    public TMP_Text textMesh;
    public TMP_Text titleMesh;
    private GameObject _infoBtn;


    public void Initialize(string contentID, GameObject infoBtn)
    {
        UIInformationData informationData = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<UIInformationData>("settings", contentID);

        // An unknown content ID leaves the previous texts and the stored button untouched.
        if (informationData == null)
            return;

        string title = informationData.GetTitle();
        titleMesh.text = Language.Get(title, "Journal");

        SetText(informationData.GetInformationType(), informationData.GetContent(), contentID);
        _infoBtn = infoBtn;
    }


    public override void OpenPopup(System.Action<PopupCallbackParameters> callback)
    {
        base.OpenPopup(callback);

        if (_infoBtn != null)
        {
            _infoBtn.SetActive(false);
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        if (_infoBtn != null)
        {
            _infoBtn.SetActive(true);
        }
    }

    private void SetText(InformationType informType, string textKey, string contentId)
    {
        switch (informType)
        {
            case InformationType.Default:
                textMesh.text = Language.Get(textKey, "Journal");
                break;
            // Pet entries set no body text, so whatever text was there stays.
            case InformationType.Pet:
                break;
            case InformationType.Plantation:
                PlantElement _plant = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName(contentId);

                if (_plant != null)
                {
                    // The localized template takes the pour count, timeBetweenPour divided by 3600
                    // (7200 gives 2) and the reward count as placeholders {0}, {1} and {2}.
                    textMesh.text = string.Format(Language.Get(textKey, "Journal"), _plant.pourCount, (_plant.timeBetweenPour / 3600), _plant.rewardCount);
                }
                
                break;
        }
    }
}

/*
 * The information popup (window InformationPopup): an information asset's title and text; a plant's
 * text, with its pours, hours between pours and reward, stands in UIInformationPopup.Plants.cs, which
 * waits on the plantation's PlantElement.
 */
using UnityEngine;
using TMPro;

public partial class UIInformationPopup : UIPopupWindow
{
    public TMP_Text textMesh;
    public TMP_Text titleMesh;
    private GameObject _infoBtn;


    public void Initialize(string contentID, GameObject infoBtn)
    {
        UIInformationData informationData = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<UIInformationData>("settings", contentID);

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

    // A plant's text (UIInformationPopup.Plants.cs, with the plantation).
    partial void SetPlantationText(string textKey, string contentId);

    private void SetText(InformationType informType, string textKey, string contentId)
    {
        switch (informType)
        {
            case InformationType.Default:
                textMesh.text = Language.Get(textKey, "Journal");
                break;
            case InformationType.Pet:
                break;
            case InformationType.Plantation:
                SetPlantationText(textKey, contentId);
                break;
        }
    }
}

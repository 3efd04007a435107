/*
 * Opens the app's store page in a new tab from the download button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIForcedUpdatePopup : UISimplePopupWindow {

    public void OnDownloadButtonClick()
    {
        AppUtils.OpenLinkInNewTab("https://play.google.com/store/apps/details?id=com.dorbero.resorthotel", false);
    }
}

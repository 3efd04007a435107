/*
 * Opens the information dialog for a content ID, asking the target's IInformative component for
 * the ID when none is set, and does nothing if no ID results.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInformationButton : MonoBehaviour
{
    public string contentID;
    public GameObject informationTarget;

    public void Click()
    {
        if (string.IsNullOrEmpty(contentID))
        {
            if (informationTarget != null)
            {
                // The resolved ID is written back into contentID, so later clicks reuse it without
                // asking the target again.
                contentID = informationTarget.GetComponent<IInformative>().GetInformationID();
            }

            if (string.IsNullOrEmpty(contentID))
            {
                return;
            }
        }

        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("InformationDialog", null, new object[] { contentID });
    }
}

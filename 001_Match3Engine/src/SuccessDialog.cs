/*
 * Message popup built on SimplePopupDialog that picks one of several fixed texts by the
 * TypeMessage passed on open. Each OpenPopup variant sets the description from a Predefined
 * language key, then passes a title and button label to OpenPopup. Opening with no parameter falls
 * back to the check-connection message.
 */
using TMPro;
using UnityEngine;

public class SuccessDialog : SimplePopupDialog 
{
    /// <summary>
    /// Body text, filled here because the base popup only has title and button slots.
    /// </summary>
    [SerializeField] private TMP_Text _descriptionTextElement;

    protected override void OnOpen(params object[] param)
    {
        // An empty param array defaults to the check-connection message rather than reading
        // param[0].
        if (param.Length < 1)
        {
            OpenPopupCheckConnection();
            return;
        }

        // The first parameter must be a TypeMessage; a value not listed below leaves the dialog
        // text unchanged.
        switch ((TypeMessage)param[0])
        {
            case TypeMessage.CheckConnection:
                OpenPopupCheckConnection();
                break;
            case TypeMessage.FirstLoad:
                OpenPopupFirstLoad();
                break;
            case TypeMessage.CheckConnectionFB:
                OpenPopupCheckConnectionFB();
                break;
            case TypeMessage.WaitForIAPInitialized:
                OpenPopupWaitForIAPInitialized();
                break;
            case TypeMessage.IAPValidationError:
                OpenPopupIAPValidationError();
                break;
            case TypeMessage.IAPSuccessful:
                OpenPopupIAPSuccessful();
                break;
            case TypeMessage.ActionRequireNetwork:
                OpenPopupActionRequireNetwork();
                break;
            case TypeMessage.InsufficientMemory:
                OpenPopupInsufficientMemory();
                break;
        }
    }

    /// <summary>
    /// Only forwards to the inherited close; it does not send an accept or decline callback itself.
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    public void OpenPopupCheckConnection()
    {
	    // for analytics
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            // Reports a bundle-loading retry only when the analytics controller exists, so the
            // popup can still open when none exists.
            MonoSingleton<AnalyticsController>.Instance.TryAgainBundlesLoading();
        }

        // Texts come from the Predefined group; title and button keys are shared between several
        // messages, e.g. TryAgain here and in FirstLoad.
        _descriptionTextElement.text = Language.Get("LostConnectionPopup.CheckConnection", "Predefined");

        OpenPopup(Language.Get("LostConnectionPopup.Title.CheckConnection", "Predefined"), Language.Get("LostConnectionPopup.TryAgain", "Predefined"));
    }
    public void OpenPopupFirstLoad()
    {
        _descriptionTextElement.text = Language.Get("LostConnectionPopup.FirstLoad", "Predefined");
        OpenPopup(Language.Get("LostConnectionPopup.Title.InternetRequired", "Predefined"), Language.Get("LostConnectionPopup.TryAgain", "Predefined"));
    }
    public void OpenPopupCheckConnectionFB()
    {
        _descriptionTextElement.text = Language.Get("LostConnectionPopup.CheckConnectionFB", "Predefined");
        // Unlike the retry messages above, this and the following variants use an OK button label.
        OpenPopup(Language.Get("LostConnectionPopup.Title.InternetRequired", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
    public void OpenPopupWaitForIAPInitialized()
    {
        _descriptionTextElement.text = Language.Get("LostConnectionPopup.IAPInitFailed", "Predefined");
        OpenPopup(Language.Get("LostConnectionPopup.Title.CheckConnection", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
    public void OpenPopupIAPValidationError()
    {
        _descriptionTextElement.text = Language.Get("LostConnectionPopup.IAPValidation", "Predefined");
        OpenPopup(Language.Get("LostConnectionPopup.Title.CheckConnection", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
    public void OpenPopupIAPSuccessful()
    {
        _descriptionTextElement.text = Language.Get("CommonPopup.IAPSuccessful", "Predefined");
        // The success message uses CommonPopup keys for body and title but still takes its button
        // label from LostConnectionPopup.
        OpenPopup(Language.Get("CommonPopup.IAPSuccessful.Title", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
    public void OpenPopupActionRequireNetwork()
    {
        _descriptionTextElement.text = Language.Get("CommonPopup.NeedInternet", "Predefined");
        OpenPopup(Language.Get("LostConnectionPopup.Title.InternetRequired", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
    public void OpenPopupInsufficientMemory()
    {
        _descriptionTextElement.text = Language.Get("InsufficientMemory.Text", "Predefined");
        OpenPopup(Language.Get("LostConnectionPopup.Title.Memory", "Predefined"), Language.Get("LostConnectionPopup.OK", "Predefined"));
    }
}

/*
 * A scene badge that hands itself to the game controller's UINotifications object, both to refresh
 * on enable and to be marked viewed. Activate shows or hides the badge object and writes its
 * count.
 */
using TMPro;
using UnityEngine;

public class UINotification : MonoBehaviour
{
    [SerializeField] private string _notifierId;
    [SerializeField] private GameObject _notifierGameObject;

    [SerializeField] private TMP_Text _number;

    public string Key
    {
        get { return _notifierId;}
    }

    public void UpdateGameObject()
    {
        var uiNotificationsController = GameController.Instance.UINotifications;
        // Both this method and ViewNotifier return without doing anything while the controller has
        // no UINotifications object.
        if (uiNotificationsController == null)
            return;
        uiNotificationsController.UpdateNotifier(this);
    }
    
    public void OnEnable()
    {
        UpdateGameObject();
    }

    public void Activate(bool activate, int value = 1)
    {
        // Unity's implicit bool test skips both the badge object and the number label when they
        // are unassigned or destroyed.
        if (_notifierGameObject)
            _notifierGameObject.SetActive(activate);
        
        if (activate && _number)
        {
            // A value of 0 or 1 shows "!", while 5 shows "5". The text is set only when
            // activating, so deactivating leaves the last text in place.
            _number.text = value <= 1 ? "!" : value.ToString();
        }
    }

    public void ViewNotifier()
    {
        var uiNotificationsController = GameController.Instance.UINotifications;
        if (uiNotificationsController == null)
            return;
        uiNotificationsController.ViewNotifier(this);
    }
}

/*
 * Challenge notification button with icon and timer references; clicking it fetches the challenge
 * progress popup from the main UI controller and opens it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIChallengeNotificationElement : MonoBehaviour, IPointerClickHandler
{
    public Image defaultIcon;
    public Image specialIcon;
    public TextMeshProUGUI timerText;

    public UIUpdater timer;

    public void OnButtonClick()
    {
        UIChallengesProgressPopup window = UIMainController.Instance.GetWindow<UIChallengesProgressPopup>(UIWindowType.ChallengeProgressPopup.ToString());
        window.OpenWindow();
    }

    // The element is the button: a click on it opens the popup.
    public void OnPointerClick(PointerEventData eventData)
    {
        OnButtonClick();
    }
}

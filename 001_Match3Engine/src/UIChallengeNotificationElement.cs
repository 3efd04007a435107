/*
 * Challenge notification button with icon and timer references; clicking it fetches the challenge
 * progress popup from the main UI controller and opens it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChallengeNotificationElement : MonoBehaviour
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
}

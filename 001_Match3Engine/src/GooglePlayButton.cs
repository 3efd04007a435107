/*
 * A button that shows a sign-in icon until the player is authenticated with the platform's social
 * service. After that it shows an achievements icon that opens the achievements screen.
 */
using UnityEngine;

public class GooglePlayButton : MonoBehaviour
{
    [SerializeField] private GameObject _loginIcon;
    [SerializeField] private GameObject _achievementsIcon;

    private bool _isAchievementsOpen;
    

    public void UpdateIcons()
    {
        bool gpVisible = SocialServices.SocialServicesPlatform.IsGooglePlayButtonVisible();
        bool isAuthenticated = SocialServices.SocialServicesPlatform.IsAuthenticated();
        _loginIcon.SetActive(gpVisible && !isAuthenticated);
        _achievementsIcon.SetActive(gpVisible && isAuthenticated);
    }

    public void OnGpButtonClick()
    {
        if (SocialServices.SocialServicesPlatform.IsAuthenticated())
        {
            Social.ShowAchievementsUI();
            _isAchievementsOpen = true;
        }
        else
        {
            SocialServices.SocialServicesPlatform.Authenticate(true);
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // The flag limits this refresh to the first time focus returns after achievements were
        // opened.
        if (_isAchievementsOpen && focus)
        {
            _isAchievementsOpen = false;
            UpdateIcons();
        }
    }
}

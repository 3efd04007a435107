/*
 * Rate-us popup with selectable stars. It opens with rating 5 preselected and plays each star's
 * "animate" tweens once fully opened. On OK, a rating above three saves progress and starts the
 * store flow, and the rating is reported to analytics.
 */
using Assets.Scripts.Core;
using DG.Tweening;
using UnityEngine;

public class UIRateUsPopUp : UIBaseWindow
{
    private const string OPEN_ANIMATION_NAME = "animate";
    public GameObject[] rateStars;

    [SerializeField] private UnityEngine.UI.Button _okButton;

    private RateUsLocation _location;
    private int _currentRate = 1;

    protected override void CreateWindow()
    {
        base.CreateWindow();
        _okButton.onClick.AddListener(ClickOkButton);
    }

    [ContextMenu("OpenWindow")]
    public override void OpenWindow()
    {
        base.OpenWindow();
        
        for (var i = 0; i < rateStars.Length; i++)
        {
            // Stars start at zero scale before their open tweens are restarted in
            // OnWindowStateChanged.
            rateStars[i].transform.localScale = Vector3.zero;
        }

        this.OnRateClick(5);
    }

    public void SetData(RateUsLocation location)
    {
        // Used only in the analytics report made by ClickOkButton, with whatever value is set when
        // OK is clicked.
        _location = location;
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        
        if (CurrentState == WindowState.Opened)
        {
            for (int i = 0; i < rateStars.Length; i++)
            {
                DOTweenAnimation[] components = rateStars[i].GetComponents<DOTweenAnimation>();
                foreach (var c in components)
                {
                    c.DORestartById(OPEN_ANIMATION_NAME);
                }
            }
        }
    }
    
    public void ClickOkButton()
    {
        CloseWindow();

        // Only ratings 4 and 5 open the store: the preselected 5 does, while 3 or lower only
        // closes the popup and reports.
        var needOpenStore = _currentRate > 3;

        if (needOpenStore)
        {
            MonoSingleton<StorageController>.Instance.Progress.EverClickRateUs = true;
            // The flag is saved right away, before the store flow runs.
            MonoSingleton<StorageController>.Instance.SaveAll(false);            
            GameReminders.RateUsProcess(RateUsLocation.FromPopup);
        }

        if (MonoSingleton<AnalyticsController>.HasInstance)
            MonoSingleton<AnalyticsController>.Instance.TrackRateApp(
                _location,
                _currentRate,
                needOpenStore);
    }

    public void OnRateClick(int num)
    {
        _currentRate = num;
        for (var i = 0; i < rateStars.Length; i++)
        {
            rateStars[i].SetActive(i + 1 < _currentRate);
        }
    }
}

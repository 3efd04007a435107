/*
 * Keeps one banner per visible more-games event item, keyed by event item id, and keeps them
 * ordered by priority. UpdateIcons reads the MoreGamesPart list from the GameController's special
 * events, creates or rebinds a banner for each part, then reorders the banners. Banner clicks come
 * back through OnBannerClick, which launches the cross-promo item and reports the result.
 * SendAnalytics reports which games were shown when the panel opens. Both analytics paths list
 * game names in descending priority order.
 */
using Match3Engine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesController : MonoBehaviour
{
    /// <summary>
    /// Keyed by the event item id; entries are added in UpdateIcon and are never removed here.
    /// </summary>
    private Dictionary<string, MoreGamesBanner> _banners = new Dictionary<string, MoreGamesBanner>();
    [SerializeField] private RectTransform _layout;

    public MoreGamesBanner GetBanner(string id)
    {
        if (!_banners.ContainsKey(id))
        {
            return null;
        }

        return _banners[id];
    }

    /// <summary>
    /// Does nothing if there is no GameController or it has no special events, so calling this
    /// early is harmless.
    /// </summary>
    public void UpdateIcons()
    {
        if (!MonoSingleton<GameController>.HasInstance)
        {
            return;
        }
        var specialEvents = MonoSingleton<GameController>.Instance.SpecialEvents;

        if (specialEvents == null)
        {
            return;
        }

        var parts = specialEvents.GetParts<MoreGamesPart>();
        foreach (var item in parts)
        {
            UpdateIcon(item);
        }

        SortByPriority();
    }

    public void OnBannerClick(MoreGamesBanner moreGamesBanner)
    {
        // The cast assumes every banner's event item is a CrossPromoEventItem; Launch's result
        // becomes isOpened.
        var moreGamesEventItem = moreGamesBanner.MoreGamesPart.EventItem as CrossPromoEventItem;
        var isOpen = moreGamesEventItem.Launch();

        // The launch above happens even when analytics is unavailable; only the tracking is
        // skipped.
        if (!MonoSingleton<AnalyticsController>.HasInstance)
        {
            return;
        }
        AnalyticsDto.MoreGamesActionDto analyticsDto = new AnalyticsDto.MoreGamesActionDto();
        analyticsDto.levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
        analyticsDto.selectedGame = moreGamesEventItem.GameName;
        analyticsDto.gameNames = new string[_banners.Count];
        int pos = 0;
        // LINQ ordering is stable, so banners with equal priority keep the dictionary's
        // enumeration order.
        foreach (var item in _banners.OrderByDescending(x => x.Value.GetPriority()))
        {
            analyticsDto.gameNames[pos] = (item.Value.MoreGamesPart.EventItem as CrossPromoEventItem).GameName;
            pos++;
        }
        analyticsDto.isOpened = isOpen;
        MonoSingleton<AnalyticsController>.Instance.TrackCustom(analyticsDto);

    }

    public void SendAnalytics(bool opened)
    {
        // Tracks only when the panel was actually opened and has at least one banner.
        if (opened == false)
        {
            return;
        }
        if (_banners.Count == 0)
        {
            return;
        }

        if (!MonoSingleton<AnalyticsController>.HasInstance)
        {
            return;
        }
        AnalyticsDto.MoreGamesOpenDto analyticsDto = new AnalyticsDto.MoreGamesOpenDto();
        analyticsDto.levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();

        analyticsDto.gameNames = new string[_banners.Count];
        int pos = 0;
        foreach (var item in _banners.OrderByDescending(x => x.Value.GetPriority()))
        {
            var eventItem = item.Value.MoreGamesPart.EventItem as CrossPromoEventItem;
            analyticsDto.gameNames[pos] = eventItem.GameName;
            pos++;
        }

        MonoSingleton<AnalyticsController>.Instance.TrackCustom(analyticsDto);

    }

    /// <summary>
    /// Visible parts get a banner created on first sight and then rebound. Hidden parts only rebind
    /// an existing banner, which stays in the dictionary and the layout.
    /// </summary>
    private void UpdateIcon(MoreGamesPart moreGamesPart)
    {
        if (moreGamesPart.IsVisible())
        {
            MoreGamesBanner icon = moreGamesPart.GetIconPrefab();

            if (icon == null)
            {
                Debug.LogErrorFormat("icon prefab is null {0}", moreGamesPart.name);
                return;
            }
            // Banners are created only while the SettingsDialog exists, and they go under that
            // dialog's controller layout.
            var settingsDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<SettingsDialog>("SettingsDialog");
            if (settingsDialog != null)
            {
                var parentDialog = settingsDialog.MoreGamesController;

                var eventItem = moreGamesPart.EventItem;

                if (!_banners.ContainsKey(eventItem.id))
                {
                    var banner = Instantiate(icon.gameObject, parentDialog._layout).GetComponent<MoreGamesBanner>();
                    // Asset references on the fresh instance are loaded before it is registered.
                    AssetReferenceUtils.LoadAssets(banner.gameObject);
                    _banners.Add(eventItem.id, banner);
                }

                // This rebind runs on every update, so a banner always reflects the latest part
                // for its id.
                _banners[eventItem.id].Init(this, moreGamesPart);
            }
        }
        else
        {
            var eventItem = moreGamesPart.EventItem;
            if (_banners.ContainsKey(eventItem.id))
            {
                _banners[eventItem.id].Init(this, moreGamesPart);
            }
        }
    }

    /// <summary>
    /// Moving each banner to the end, highest priority first, leaves them in descending order. For
    /// priorities 5, 1 and 3, the moves go 5, then 3, then 1, giving 5, 3, 1 at the tail of the
    /// layout.
    /// </summary>
    private void SortByPriority()
    {     
        var enm = _banners.OrderByDescending(x => x.Value.GetPriority());
        foreach (var item in enm)
        {
            item.Value.transform.SetAsLastSibling();
        }
    }
}

/*
 * Binds one more-games banner to its MoreGamesPart and controller, exposing the part's event
 * priority and passing button clicks back to that controller.
 */
using UnityEngine;


public class MoreGamesBanner : MonoBehaviour
{
    private MoreGamesController _moreGamesController;
    public MoreGamesPart MoreGamesPart { get; private set; }
    public void Init(MoreGamesController moreGamesController, MoreGamesPart moreGamesPart)
    {
        _moreGamesController = moreGamesController;
        MoreGamesPart = moreGamesPart;
    }

    public int GetPriority()
    {
        return MoreGamesPart.EventItem.priority;
    }

    public void OnButtonClick()
    {
        _moreGamesController.OnBannerClick(this);
    }
}

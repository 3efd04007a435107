/*
 * The island features' analytics (IIslandAnalytics, heard through the EventManager): the first-time
 * steps of the maps, journal, quest, dialog and comics, scene changes and loads, the event's info popup
 * and icon choices, collection redirects and the no-internet popups (the window and the button that
 * met it), each one DevToDev event with the player's level.
 */
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "IslandAnalytics", menuName = "Scriptable Objects/Analytics/IslandAnalytics")]
public class IslandAnalyticsImpl : ScriptableObject, IIslandAnalytics
{
    private static IAnalyticsCustomEventsSender Sender
    {
        get { return MonoSingleton<DevToDevSystem>.Instance.Sender; }
    }

    public void OnIslandFueMapsIconShow()
    {
        Send("island_fue_maps_icon_show");
    }

    public void OnIslandFueMapsIconClick()
    {
        Send("island_fue_maps_icon_click");
    }

    public void OnIslandFueMapsDialogShow()
    {
        Send("island_fue_maps_dialog_show");
    }

    public void OnIslandFueMapsDialogClick()
    {
        Send("island_fue_maps_dialog_click");
    }

    public void OnIslandFueComicsStart()
    {
        Send("island_fue_comics_start");
    }

    public void OnIslandFueComicsComplete()
    {
        Send("island_fue_comics_complete");
    }

    public void OnIslandFueJournalIconShow()
    {
        Send("island_fue_journal_icon_show");
    }

    public void OnIslandFueJournalIconClick()
    {
        Send("island_fue_journal_icon_click");
    }

    public void OnIslandFueQuestIconShow()
    {
        Send("island_fue_quest_icon_show");
    }

    public void OnIslandFueQuestIconClick()
    {
        Send("island_fue_quest_icon_click");
    }

    public void OnChangeScene(string scene_name)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_SCENE_NAME, scene_name);
        Send("island_change_scene");
    }

    public void OnIslandLoad(bool initial_load = false)
    {
        Sender.AddParam("initial_load", initial_load ? 1 : 0);
        Send("island_load");
    }

    public void IslandEventInfoPopUpClose()
    {
        Send("island_event_info_popup_close");
    }

    public void IslandEventInfoPopUpConfirm()
    {
        Send("island_event_info_popup_confirm");
    }

    public void IslandEventIconClose()
    {
        Send("island_event_icon_close");
    }

    public void IslandEventIconConfirm()
    {
        Send("island_event_icon_confirm");
    }

    public void OnIslandCollectionRedirect(string item_name)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_ITEM_ID, item_name);
        Send("island_collection_redirect");
    }

    public void OnIslandInternetPopUp(string window, string button_click)
    {
        Sender.AddParam("window", window);
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_CLICK, button_click);
        Send("island_internet_popup");
    }

    // Sends the event with the parameters added and the player's level.
    private static void Send(string eventName)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
        Sender.Send(eventName);
    }
}

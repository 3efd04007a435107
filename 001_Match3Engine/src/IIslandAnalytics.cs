/*
 * Analytics event handler for an island feature. It covers first-time steps for the maps, journal,
 * quest, dialog and comics, plus scene changes, loads, pop-up and icon choices, collection
 * redirects and internet pop-ups.
 */
using UnityEngine;

public interface IIslandAnalytics : IEventHandler
{
    void OnIslandFueMapsIconShow();

    void OnIslandFueMapsIconClick();

    void OnIslandFueMapsDialogShow();

    void OnIslandFueMapsDialogClick();

    void OnIslandFueComicsStart();

    void OnIslandFueComicsComplete();

    void OnIslandFueJournalIconShow();

    void OnIslandFueJournalIconClick();

    void OnIslandFueQuestIconShow();

    void OnIslandFueQuestIconClick();

    void OnChangeScene(string scene_name);

    /// <summary>
    /// initial_load defaults to false, so a caller must pass true to mark a first load.
    /// </summary>
    void OnIslandLoad(bool initial_load = false);

    void IslandEventInfoPopUpClose();

    void IslandEventInfoPopUpConfirm();

    void IslandEventIconClose();

    void IslandEventIconConfirm();

    void OnIslandCollectionRedirect(string item_name);

    void OnIslandInternetPopUp(string window, string button_click);
}

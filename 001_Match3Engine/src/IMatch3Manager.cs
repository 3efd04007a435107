/*
 * Manager contract for one match-3 game mode. It tracks the current level number and the started
 * flag, resolves level file paths, loads and initializes the level's view, currency and start
 * window, and reports completion, loss or quit.
 */
using System;
using Match3Engine;
using TMPro;
using UnityEngine;
using UI.Window;


public interface IMatch3Manager : IBaseManager
{
    void AddMatch3Level();
    AdditionalMatch3Data GetMatch3Data(Match3Type type, string promoType);
    int GetMatch3Level();
    /// <summary>
    /// abGroup is optional and defaults to null.
    /// </summary>
    string GetLevelPath(int levelNum, string abGroup = null);
    bool IsMatch3LevelWasStarted();

    void Match3LevelStarted(bool started);

    void QuitMatch3Level();
    void CompleteMatch3Level(LevelFinishData data);
    /// <summary>
    /// When the caller gives no loss type, type is an empty string.
    /// </summary>
    void LoseMatch3Level(string type = "");
    void InitKey(GameObject key);
    void InitCurrency(float duration, SpaunSettings spaunSettings);
    void LoadCurrentBG(Sprite currentSprite, GameObject back);
    void InitView(GameObject infinityIcon, TMP_Text levelNum, int data);
    void ShowStartWindow(bool immediately = false, Action<PopupCallbackParameters> onClose = null);
    void LoadCurrentLevel();
    void FinishInitLevel();

    ProductMovementSource GetLevelProductMovementSource();
}

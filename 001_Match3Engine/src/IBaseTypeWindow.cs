/*
 * Contract for one kind of Match3 level window: it builds level task entries into a container,
 * fills the booster panel and texts, and handles opening, the play click and closing.
 */
using UnityEngine;

public interface IBaseTypeWindow 
{
    void CreateWindow(GameObject levelTaskTemplate, RectTransform levelTasksContainer);
    void UpdateUI(UIBuyBoostersPanel buyBoostersPanel, TMPro.TMP_Text startButtonTextElement,
        TMPro.TMP_Text titleTextElement, GameObject infinityIcon);
    void OnOpenWindow(Match3LevelDialog uIMatch3LevelWindow);
    void PlayButtonClick(Match3LevelDialog uIMatch3LevelWindow);
    void OnWindowClose();
}

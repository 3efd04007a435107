/*
 * A button that, each time it is enabled, looks up additional match-3 data for its type and promo
 * type, sets the global current level from it, shows the level number and subscribes its click
 * handler; disabling unsubscribes. A click starts that match-3 through the game window, then
 * raises OnClick.
 */
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UIAdditionalMatch3Button : MonoBehaviour
{
    [SerializeField]
    private string _promotype;
    
    public Match3Type type = Match3Type.Additional;

    public bool disableWhenReachMaxLevel;
    public Button button;
    public TMP_Text numberText;

    public event System.Action OnClick;

    public virtual void OnEnable()
    {
        AdditionalMatch3Data data = MonoSingleton<GameController>.Instance.GetMatch3Data(type, _promotype);

        int levelNumber  = data.level;

        // The global current level changes whenever this button becomes enabled, not only when it
        // is clicked.
        LevelLoadController.CurrentLevel = levelNumber;

        if (numberText)
        {
            numberText.text = levelNumber.ToString();
        }

        if (button)
        {
            // Paired with the removal in OnDisable, so enabling the button repeatedly does not
            // stack listeners.
            button.onClick.AddListener(OnClickButton);
        }
    }
    
    public virtual void OnDisable()
    {
        if (button)
        {
            button.onClick.RemoveListener(OnClickButton);
        }
    }
    
    public virtual void OnClickButton()
    {
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OnStartMatch3ButtonClick(type, _promotype);

        InvokeOnClick();
    }

    public void InvokeOnClick()
    {
        EventHelper.SafeCall(OnClick);
    }
}

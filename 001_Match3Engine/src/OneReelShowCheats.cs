/*
 * Debug panel for viewing and editing the reward chances of the "OneReelShow" special event, and
 * for spinning its reel again. Start checks the cheat settings and destroys the panel's GameObject
 * when cheats are off. Otherwise it takes the event's PercentageRewardPack and fills five input
 * fields from sub-packs 0 to 4. Each On…Changed handler writes a parsed integer back to the
 * matching sub-pack, which is shared with the event item. OnSpinAgain drives the reel dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneReelShowCheats : MonoBehaviour
{
    [SerializeField]
    private InputField _coinsChance;
    [SerializeField]
    private InputField _bombsChance;
    [SerializeField]
    private InputField _livesChance;
    [SerializeField]
    private InputField _chestKeyChance;
    [SerializeField]
    private InputField _jackpotChance;
    [SerializeField] private Button _spinAgainB;

    private OneReelShowEventItem _eventItem;
    private PercentageRewardPack _percentageRewardPack;

    private void Start()
    {
        // && binds tighter than ||, so QACheatMode alone shows the panel, while CheatMode only
        // does so outside Production.
        bool showCheats = ResourceManager.GetGeneralSettings().QACheatMode ||
                          ResourceManager.GetGeneralSettings().CheatMode &&
                          !(ResourceManager.GetGeneralSettings().environment == GeneralSettings.Environment.Production);
        if (!showCheats)
        {
            Destroy(gameObject);
            // Returning here skips the event lookups below.
            return;
        }

        // The as cast gives null when the item is not a OneReelShowEventItem.
        _eventItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById("OneReelShow") as OneReelShowEventItem;
        _percentageRewardPack = _eventItem.GetRewardPart<PercentageRewardPack>().GetPack<PercentageRewardPack>();

        // Index map used by the handlers too: 0 coins, 1 bombs, 2 lives, 3 chest key, 4 jackpot.
        _coinsChance.text = _percentageRewardPack.GetPack(0).Chance.ToString();
        _bombsChance.text = _percentageRewardPack.GetPack(1).Chance.ToString();
        _livesChance.text = _percentageRewardPack.GetPack(2).Chance.ToString();
        _chestKeyChance.text = _percentageRewardPack.GetPack(3).Chance.ToString();
        _jackpotChance.text = _percentageRewardPack.GetPack(4).Chance.ToString();

        _spinAgainB.onClick.AddListener(OnSpinAgain);
    }

    public void OnCoinsChanceChanged(string val)
    {
        int chance;
        // Text that is not an integer, such as "" or "12.5", leaves the chance as it was; "25"
        // sets it to 25.
        if (int.TryParse(val, out chance))
            _percentageRewardPack.GetPack(0).Chance = chance;
    }

    public void OnBombsChanceChanged(string val)
    {
        int chance;
        if (int.TryParse(val, out chance))
            _percentageRewardPack.GetPack(1).Chance = chance;
    }

    public void OnLivesChanceChanged(string val)
    {
        int chance;
        if (int.TryParse(val, out chance))
            _percentageRewardPack.GetPack(2).Chance = chance;
    }

    public void OnChestKeyChanceChanged(string val)
    {
        int chance;
        if (int.TryParse(val, out chance))
            _percentageRewardPack.GetPack(3).Chance = chance;
    }

    public void OnJackpotChanceChanged(string val)
    {
        int chance;
        if (int.TryParse(val, out chance))
            _percentageRewardPack.GetPack(4).Chance = chance;
    }

    public void OnSpinAgain()
    {
        // ReInit runs before SpinReelMachine on each press.
        var dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
        dialog.ReInit();
        dialog.SpinReelMachine();
    }
}

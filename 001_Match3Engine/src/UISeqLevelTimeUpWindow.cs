/*
 * Shows the out-of-time offer for a daily-challenge sequence level: the unfinished collection
 * goals, plus the extra time, boosters and coin price of one fail deal picked by the fail count.
 * SetData must run before the play button is used, because it stores the deal that
 * ButtonPlayAction charges for and grants. Buying applies the deal's goods to the running session
 * and closes the window; when the coin spend fails, the bank popup opens instead. Declining ends
 * the session, records the loss and opens the try-sequence-again window. Both buttons do nothing
 * outside daily-challenge mode.
 */
using System.Linq;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISeqLevelTimeUpWindow : UIBaseWindow {
    public Transform TaskItemsContainer;
    public Transform BoostersContainer;
    public TMP_Text CoinsCount;
    public TMP_Text MovesInBonusCount;
    public GameObject Plus;
    public Button PlayButton;
    public GameObject TaskItemTemplate;
    public GameObject BoosterPrefab;
    public GameObject TimeupPrefab;
    public int evenItemRotation;

    public Sprite BombIcon;
    public Sprite DynamiteIcon;
    public Sprite WarheadsIcon;
    public Sprite LightningIcon;
    public Sprite HammerIcon;

    /// <summary>
    /// Deal picked by SetData. It is set only when the settings hold a fail deal list; otherwise it
    /// keeps whatever an earlier call left.
    /// </summary>
    private GameSettings.DealForFail _actualDeal;

    /// <summary>
    /// Booster counts taken from the deal, keyed by type. Broom takes the hammer count and
    /// MixAndDouble takes the lightning count.
    /// </summary>
    private System.Collections.Generic.Dictionary<BoosterType, int> _boostersData;

    public override void OpenWindow() {
        base.OpenWindow();
        MonoSingleton<HUDController>.Instance.HideHUD();
        MonoSingleton<HUDController>.Instance.ShowAlice(false);
        if (MonoSingleton<AudioManager>.HasInstance) {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlLose);
        }
    }

    public override void CloseWindow() {
        // Task rows are destroyed and the price is reset to "0" so the next SetData starts empty.
        // SetData leaves CoinsCount untouched for a deal whose price is not above zero.
        foreach (Transform child in TaskItemsContainer) {
            Destroy(child.gameObject);
        }

        CoinsCount.text = "0";
        base.CloseWindow();
    }

    public void SetData(int levelNum, CollectLevelLogic.CollectingProgressData[] progress, int failNumber) {
        foreach (Transform child in TaskItemsContainer) {
            Destroy(child.gameObject);
        }

        foreach (var val in progress)
        {
            // Entries with a negative id get no row.
            if (val.id >= 0)
            {
                var go = Instantiate(TaskItemTemplate, TaskItemsContainer, false);
                var info = go.GetComponent<UICollectTaskInfo>();
                info.SetIcon(val.id);
                info.SetData(val.collected, val.need);
            }
        }
        
        var gameSettings = ResourceManager.GetGameSettings();
        // Without a fail deal list only the task rows are refreshed, and the booster row, bonus
        // text and price keep their earlier contents.
        if(gameSettings.FailMoveSO == null) {
            return;
        }

        // Fail counts past the end reuse the last deal. For example, with three deals a failNumber
        // of 5 becomes 2 and -1 becomes 0.
        failNumber = Mathf.Clamp(failNumber, 0, gameSettings.FailMoveSO.GetItems().Length - 1);
        _actualDeal = gameSettings.FailMoveSO.GetItems()[failNumber];

        _boostersData = new System.Collections.Generic.Dictionary<BoosterType, int> {
            { BoosterType.Bomb, _actualDeal.BombsCount },
            { BoosterType.Dynamite, _actualDeal.DynamiteCount },
            { BoosterType.Broom, _actualDeal.HammerCount },
            { BoosterType.Warhead, _actualDeal.WarheadsCount },
            { BoosterType.MixAndDouble, _actualDeal.LightningCount }
        };

        foreach (Transform b in BoostersContainer) {
            Destroy(b.gameObject);
        }

        // Plus starts hidden and is shown only once a booster row is created below.
        Plus.SetActive(false);
        if (_actualDeal.time > 0) {
            MovesInBonusCount.text = "+" + string.Format(Language.Get("TimeUpWindow.Time", "Match3"), _actualDeal.time);
        } else {
            MovesInBonusCount.text = string.Empty;
        }

        // Only boosters with a count above zero get a row.
        foreach(var booster in _boostersData.Where(b => b.Value > 0)) {
            var go = Instantiate(BoosterPrefab, BoostersContainer, false);
            var info = go.GetComponent<UIBoosterInFail>();

            // A single booster shows no number; two or more show the count.
            info.Label.text = booster.Value <= 1 ? string.Empty : booster.Value.ToString();

            if (!Plus.activeSelf) {
                Plus.SetActive(true);
            }

            switch (booster.Key) {
                case BoosterType.Bomb:
                    info.Image.sprite = BombIcon;
                    break;
                case BoosterType.MixAndDouble:
                    info.Image.sprite = LightningIcon;
                    break;
                case BoosterType.Warhead:
                    info.Image.sprite = WarheadsIcon;
                    break;
                case BoosterType.Dynamite:
                    info.Image.sprite = DynamiteIcon;
                    break;
                case BoosterType.Broom:
                    info.Image.sprite = HammerIcon;
                    break;
            }
        }

        if (_actualDeal.price > 0) {
            CoinsCount.text = _actualDeal.price.ToString();
        }
    }

    /// <summary>
    /// Runs only with at least one heart and in daily-challenge mode; otherwise the tap does
    /// nothing.
    /// </summary>
    public void ButtonPlayAction() {
        if (MonoSingleton<GameController>.Instance.GetHearts() >= 1 && LevelLoadController.Instance.SequenceMode == LevelSequenceMod.DailyChallangeMode) {
            if (MonoSingleton<GameController>.Instance.TrySpendCoins(_actualDeal.price)) {
                var bundle = new ExtraBundle {
                    TimeAdd = _actualDeal.time,
                    BombsCount = _actualDeal.BombsCount,
                    LightningCount = _actualDeal.LightningCount,
                    DynamiteCount = _actualDeal.DynamiteCount,
                    WarheadsCount = _actualDeal.WarheadsCount,
                    HammerCount = _actualDeal.HammerCount
                };

                // The deal's time and boosters are granted to the running session before the
                // window closes, and the refill is logged afterwards.
                SessionAssistant.logic.ApplyGoods(bundle);
                MonoSingleton<HUDController>.Instance.HideAlice();
                CloseWindow();
                SessionAssistant.logic.AnalyticsCollector.OnTurnsRefill(_actualDeal, false);
            } else {
                var bankPopup = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
                // The callback given to the bank popup shows the character again; she is hidden
                // while the bank is in front.
                bankPopup.OpenPopup(x => {
                    MonoSingleton<HUDController>.Instance.ShowAlice(false);
                });
                bankPopup.BringToTheForeground();
                bankPopup.HideHUDAndShowOnClose();
                MonoSingleton<HUDController>.Instance.HideAlice();
            }
        }
    }

    public void ButtonCloseAction() {
        // Decline path: end the session, log the fail, end the level as lost, then swap this
        // window for the retry window.
        if (LevelLoadController.Instance.SequenceMode == LevelSequenceMod.DailyChallangeMode) {
            MonoSingleton<SessionAssistant>.Instance.EndSession();

            SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
            LevelLoadController.Instance.OnLevelEnd(false);

            MonoSingleton<GameController>.Instance.LoseMatch3Level("window seq time up");
            CloseWindow();

            var tryWindow = UIMainController.Instance.GetWindow<UITrySequenceAgainWindow>("TrySequenceAgain");
            tryWindow.OpenWindow();
        }
    }
}

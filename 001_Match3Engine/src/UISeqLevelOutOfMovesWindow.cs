/*
 * Out-of-moves popup for sequence levels. SetData lists the tournament points and the task
 * progress, then picks a fail deal from the game settings by fail count and shows its extra moves,
 * booster icons and coin price. ButtonPlayAction spends that price to apply the deal and resume
 * play, and opens the bank popup when coins are short. ButtonCloseAction ends the level as lost.
 * _actualDeal is shared between SetData and ButtonPlayAction, so SetData has to run before the
 * play button is used.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISeqLevelOutOfMovesWindow : UIBaseWindow
{
    public Transform TaskItemsContainer;
    public Transform BoostersContainer;
    public TMP_Text CoinsCount;
    public TMP_Text MovesInBonusCount;
    public GameObject Plus;
    public Button PlayButton;
    public GameObject TaskItemTemplate;
    public GameObject LoseTPointsTemplate;
    public GameObject BoosterPrefab;
    public GameObject MovesPrefab;
    public int evenItemRotation;
    public Sprite BombIcon;
    public Sprite DynamiteIcon;
    public Sprite WarheadsIcon;
    public Sprite LightningIcon;
    public Sprite HammerIcon;

    /// <summary>
    /// The deal chosen in SetData and bought in ButtonPlayAction.
    /// </summary>
    private GameSettings.DealForFail _actualDeal;
    /// <summary>
    /// Per-booster counts for the current deal. Only entries above zero get an icon.
    /// </summary>
    private Dictionary<BoosterType, int> _boostersData;

    #region Actions

    public override void OpenWindow ( )
    {
        base.OpenWindow();
        AudioAssistant.Instance.FadeMusic( 3, 0.5f, 3 );
        AudioAssistant.Instance.Shot( "StepsOver" , 0 );
        HUDController.Instance.HideHUD();
        HUDController.Instance.ShowAlice(false, false);
    }

    public override void CloseWindow()
    {
        foreach (Transform child in TaskItemsContainer)
            Destroy(child.gameObject);
        
        // Reset because SetData writes the price only when it is above zero. Without this reset, a
        // deal with no price would show the last paid price.
        CoinsCount.text = "0";
        base.CloseWindow();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();
        if (CurrentState == WindowState.Opened)
        {
            if (AudioManager.HasInstance)
            {
                AudioManager.Instance.PlayDefaultUISound(AudioClipType.GirlLose);
            }
        }
    }
    
    
    public void SetData(int levelNum, CollectLevelLogic.CollectingProgressData[] progress, int failNumber)
    {
        foreach (Transform child in TaskItemsContainer)
            Destroy(child.gameObject);

        // The tournament points row is added first, and only for users ready for tournaments.
        if (GameController.Instance.IsUserReadyForTournaments())
        {
            var tpointsIn = Instantiate(LoseTPointsTemplate, TaskItemsContainer, false);
            var tptext = tpointsIn.GetComponent<UICollectTaskInfo>().SpecialText;
            var tpoints = SessionAssistant.logic.TournamentPoints;
            tptext.text = tpoints.ToString();
        }

        foreach (var pack in progress)
        {
            // Progress entries with a negative id get no row.
            if (pack.id >= 0)
            {
                var taskInGO = Instantiate(TaskItemTemplate, TaskItemsContainer, false);
                taskInGO.GetComponent<UICollectTaskInfo>().SetIcon(pack.id);
                taskInGO.GetComponent<UICollectTaskInfo>().SetData(pack.collected, pack.need);
            }
        }

        var set = ResourceManager.GetGameSettings();
        // If the settings have no fail deal list, none of the deal UI is rebuilt and _actualDeal
        // keeps its earlier value.
        if (set.FailMoveSO != null)
        {
            // Out-of-range values clamp to the ends of the list: with 3 deals, a failNumber of 7
            // selects index 2 and a negative value selects index 0.
            failNumber = Mathf.Clamp(failNumber, 0, set.FailMoveSO.GetItems().Length - 1);
            _actualDeal = set.FailMoveSO.GetItems()[failNumber];
            // Broom takes the hammer count and MixAndDouble takes the lightning count, which
            // matches the icons chosen below.
            _boostersData = new Dictionary<BoosterType, int>
            {
                {BoosterType.Bomb, _actualDeal.BombsCount},
                {BoosterType.Dynamite, _actualDeal.DynamiteCount},
                {BoosterType.Broom, _actualDeal.HammerCount},
                {BoosterType.Warhead, _actualDeal.WarheadsCount},
                {BoosterType.MixAndDouble, _actualDeal.LightningCount}
            };

            foreach (Transform child in BoostersContainer)
                Destroy(child.gameObject);
            // The plus sign starts hidden and appears once the first booster icon is added.
            Plus.SetActive(false);

            if (_actualDeal.moves > 0)
            {
                // Five extra moves show as "+5", and zero or fewer leave the text empty.
                MovesInBonusCount.text = "+" + _actualDeal.moves;
            }
            else
            {
                MovesInBonusCount.text = string.Empty;
            }
            
            foreach (var data in _boostersData.Where(b => b.Value > 0))
            {
                var booster = Instantiate(BoosterPrefab, BoostersContainer, false);
                var b = booster.GetComponent<UIBoosterInFail>();
                // A single booster shows no number, while a count of 3 shows "3".
                b.Label.text = data.Value <= 1 ? string.Empty : data.Value.ToString();
                if (!Plus.activeSelf)
                    Plus.SetActive(true);
                switch (data.Key)
                {
                    case BoosterType.Bomb:
                        b.Image.sprite = BombIcon;
                        break;
                    case BoosterType.MixAndDouble:
                        b.Image.sprite = LightningIcon;
                        break;
                    case BoosterType.Warhead:
                        b.Image.sprite = WarheadsIcon;
                        break;
                    case BoosterType.Dynamite:
                        b.Image.sprite = DynamiteIcon;
                        break;
                    case BoosterType.Broom:
                        b.Image.sprite = HammerIcon;
                        break;
                }
            }

            if (_actualDeal.price > 0)
            {
                CoinsCount.text = _actualDeal.price.ToString();
            }
        }

    }

    /// <summary>
    /// The press needs at least one heart and the daily challenge or infinity sequence mode;
    /// otherwise nothing happens. When the coins cover the price, the deal's moves and boosters are
    /// applied to the running level and the refill is reported. Otherwise the bank popup opens.
    /// </summary>
    public void ButtonPlayAction()
    {
        // Check Energy
        if (GameController.Instance.GetHearts() >= 1)
        {
            // check for mode
            if (LevelLoadController.Instance.SequenceMode == LevelSequenceMod.DailyChallangeMode ||
                LevelLoadController.Instance.SequenceMode == LevelSequenceMod.InfinityMode)
            {
                // Check Money
                if (GameController.Instance.TrySpendCoins(_actualDeal.price))
                {
                    var bundle = new ExtraBundle
                    {
                        MovesCount     = _actualDeal.moves,
                        BombsCount     = _actualDeal.BombsCount,
                        LightningCount = _actualDeal.LightningCount,
                        DynamiteCount  = _actualDeal.DynamiteCount,
                        WarheadsCount  = _actualDeal.WarheadsCount,
                        HammerCount    = _actualDeal.HammerCount
                    };
                    SessionAssistant.logic.ApplyGoods(bundle);
                    HUDController.Instance.HideAlice();
                    CloseWindow();
                    SessionAssistant.logic.AnalyticsCollector.OnTurnsRefill(_actualDeal, false);
                    return;
                }
                else 
                {
                    // The bank popup comes to the front with this screen as its analytics source
                    // and shows Alice again when it closes.
                    var bank = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
                    bank.OpenPopup(x => HUDController.Instance.ShowAlice(false, false));
                    bank.BringToTheForeground();
                    bank.SetSource(AnalyticsUtils.GetLevelSourceTypeId(),
                        "seq_out_of_moves",
                        AnalyticsUtils.GetChallengeId());
                    bank.HideHUDAndShowOnClose();
                    HUDController.Instance.HideAlice();
                }
            }
        }
    }

    public void ButtonCloseAction()
    {
        // Both branches report the fail, end the level as lost and clear the selected boosters.
        // Outside infinity mode the field is hidden and the match-3 level is quit, while infinity
        // mode moves straight to the next level of the sequence.
        if (LevelLoadController.Instance.SequenceMode != LevelSequenceMod.InfinityMode)
        {
            SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
            LevelLoadController.Instance.OnLevelEnd(false);
            GameController.Instance.LoseMatch3Level("window seq lizard run away");
            GameController.Instance.ClearSelectedBoosters();
            FieldCamera.Instance.HideField();
            GameController.Instance.QuitMatch3Level();
        }
        else
        {
            SessionAssistant.logic.AnalyticsCollector.OnLevelFail();
            LevelLoadController.Instance.OnLevelEnd(false);
            GameController.Instance.LoseMatch3Level("window seq tournament lizard run away");
            GameController.Instance.ClearSelectedBoosters();
            LevelLoadController.Instance.LoadNextLevelFromSequence();
        }
        CloseWindow();
    }

    #endregion
}

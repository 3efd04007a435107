/*
 * Main event window for the VD2020 event. On open it builds the reward track through
 * VDItemsContainer, then draws the progress bar and heart markers from the saved point total,
 * picks the elite-pass or default view and shows the modificator countdown. Its play and close
 * buttons either start the event's first FUE level or hand over to the regular match-3 start
 * window. When that start window is not accepted, this dialog is reopened by its nameId.
 * BlockInput and UnlockInput share the _inputBlocker object, and InputBlocked reports that
 * object's active state.
 */
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.UI;
using TMPro;
using VD2020;

namespace VD2020
{
    public class VDDialog: BaseDialogEventDialog<VDEventItem>
    {
        [SerializeField] private GameObject elitePassDefaultView;
        [SerializeField] private GameObject elitePassPurchasedView;
        [SerializeField] private TextMeshProUGUI _currencyT;
        [SerializeField] private Transform _heartContainer;
        [SerializeField] private RectTransform _coinsPanel;
        [SerializeField] private RectTransform _battlePassButtonRect;
        [SerializeField] private RectTransform _startButtonRect;
        [SerializeField] private UIVDHeart _heartPrefab;
        [SerializeField] private VDItemsContainer _itemsContainer;
        [SerializeField] private Slider _progressbar;
        [Header("Modificator")]
        [SerializeField] private TextMeshProUGUI _modificatorT;
        [SerializeField] private GameObject _inputBlocker;
        [SerializeField] private UIUpdater _modificatorTimer;
        [SerializeField] private GameObject[] _modificatorView;

        /// <summary>
        /// Heart markers created by FillHearts; each call appends one marker per shop entry to this
        /// list.
        /// </summary>
        private List<UIVDHeart> _hearts = new List<UIVDHeart>();


        /// <summary>
        /// base.OnOpen runs before any use of _specialEvent, and the container is initialised
        /// before UpdateContainer because UpdateContainer needs the data and list that Init
        /// supplies.
        /// </summary>
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            _itemsContainer.Init(_specialEvent.ShopData, _specialEvent);
            _itemsContainer.UpdateContainer();
            RefreshUI();
            SetCurrency();
        }

        /// <summary>
        /// Ends a block started by BlockInput, and does nothing when no blocker is assigned.
        /// </summary>
        public void UnlockInput()
        {
            if (_inputBlocker != null)
                _inputBlocker.SetActive(false);
        }

        /// <summary>
        /// Shows the input blocker and schedules UnlockInput one second later, so the block lifts
        /// on its own.
        /// </summary>
        public void BlockInput()
        {
            _inputBlocker.SetActive(true);
            InvokeHelper.Invoke(UnlockInput, 1f);
        }

        /// <summary>
        /// Same as BlockInput() but with a caller-chosen delay in seconds before UnlockInput runs.
        /// </summary>
        public void BlockInput(float delay)
        {
            _inputBlocker.SetActive(true);
            InvokeHelper.Invoke(UnlockInput, delay);
        }

        public bool InputBlocked()
        {
            return _inputBlocker.activeSelf;
        }
        /// <summary>
        /// Opens the hint popup and closes this dialog. If the hint is left in any way other than
        /// Accepted, the callback reopens this dialog by nameId with the same event. The IsOpened
        /// check ignores clicks once closing has begun.
        /// </summary>
        public void OnInfoButtonClick()
        {
            if (IsOpened)
            {
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.hintPopUpName, x =>
                {
                    if (x.CallbackType != PopupCallbackType.Accepted)
                    {
                        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null,_specialEvent);
                    }
                }, _specialEvent);
                Close();
            }
        }

        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                // Cleared before anything else so a second click during the transition does
                // nothing.
                IsOpened = false;
                var fueLevel = _specialEvent.GetPart<VDMatch3TaskLogic>().GetFueLevel(0);
                // When the first FUE level is already completed or does not exist, the regular
                // start window opens and this dialog closes; otherwise the FUE level is prepared
                // and started instead.
                if (_specialEvent.IsLevelFueCompleted() || fueLevel == null)
                {
                    GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, x =>
                    {
                        if (x.CallbackType != PopupCallbackType.Accepted)
                        {
                            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null,_specialEvent);
                        }
                    });
                    Close();
                }
                else
                {
                    // The FUE flag is saved only when level preparation reports success, so a
                    // failed preparation leaves the FUE level pending for the next click.
                    GameManager.Match3Module.PrepareLevel(fueLevel.levelNum, Match3Type.FUE,  res =>
                    {   
                        if(res)
                        _specialEvent.SaveItem.AddFUEFlags(VDFUEFlags.VD2020_FueLevel);
                    });
                    // Close is passed as the start callback. The WaitUntil holds until Unity
                    // reports this dialog destroyed, because a destroyed UnityEngine.Object
                    // compares equal to null.
                    GameManager.Match3Module.TryStartMatch3(Close,new WaitUntil(() => this == null));
                }
            }
        }
        
        /// <summary>
        /// Declining takes the same FUE branch as accepting: while the first FUE level is pending,
        /// closing the dialog still prepares and starts that level. Only once that level is done or
        /// absent does the normal decline run.
        /// </summary>
        public override void OnDeclineButtonClick()
        {
            if (IsOpened)
            {
                IsOpened = false;
                var fueLevel = _specialEvent.GetPart<VDMatch3TaskLogic>().GetFueLevel(0);
                if (_specialEvent.IsLevelFueCompleted() || fueLevel == null)
                {
                    base.OnDeclineButtonClick();
                }
                else
                {
                    GameManager.Match3Module.PrepareLevel(fueLevel.levelNum, Match3Type.FUE,  res =>
                    {
                        if(res)
                        _specialEvent.SaveItem.AddFUEFlags(VDFUEFlags.VD2020_FueLevel);
                    });
                    GameManager.Match3Module.TryStartMatch3(Close,new WaitUntil(() => this == null));
                }
            }
        }

        /// <summary>
        /// Only users without the elite pass get the purchase popup. This dialog closes so the
        /// popup replaces it, and the elite pass dialog's own decline reopens the event popup.
        /// </summary>
        public void OnPurchaseElitePassClick()
        {
            VDSaveItem saveItem = _specialEvent.SaveItem;
            if (!saveItem.HasElitePass)
            {
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.elitePassPopUpName, null, _specialEvent, false);
                Close();
            }
        }
        public RectTransform GetCoinsPanelRectTransform()
        {
            return _coinsPanel;
        }
        
        public RectTransform GetBattlePassPanelRectTransform()
        {
            return _battlePassButtonRect;
        }

        /// <summary>
        /// Returns whatever element VDItemsContainer holds first, which is the first shop entry
        /// built regardless of its state.
        /// </summary>
        public UIVDShopElement GetFirstDefaultOpenedElement()
        {
            return _itemsContainer.GetFirstOpenedElementRectTranform();
        }

        public bool IsBattlePassPurchased()
        {
            return _specialEvent.IsUserHasElitePass();
        }

        public RectTransform GetStartButtonRect()
        {
            return _startButtonRect;
        }
        
        #region ProgressBar
        /// <summary>
        /// Full scale of the slider; the track is split evenly among the shop entries.
        /// </summary>
        private const float SLIDER_MAX_VALUE = 100f;
        /// <summary>
        /// Maps points to the slider piecewise: each shop entry owns an equal segment, and the
        /// position inside the current segment is linear between the previous threshold and the
        /// next one. Example: thresholds 10, 30, 60 and 20 points give index 1, min 10, max 30, val
        /// 0.5 and coef 33.33, so the value is (1 + 0.5) * 33.33 = 50.
        /// </summary>
        private void UpdateProgressbar()
        {
            int userPoints = _specialEvent.GetCollectedPointsFromSave();
            int index = 0; 
            float min = 0;
            float max = 0;
            VDShopData elementData = _specialEvent.ShopData;
            for (int i = 0; i < elementData.data.Length; i++)
            {
                
                // The first threshold the user has not reached sets the segment bounds; every
                // threshold already reached advances index by one.
                if (userPoints < elementData.data[i].needPoints)
                {
                    max = elementData.data[i].needPoints;
                    min = i>0 ? elementData.data[i-1].needPoints : 0;
                    break;
                }
                index++;
            }

            float coef = SLIDER_MAX_VALUE / elementData.data.Length;
            float val = (userPoints - min) / (max - min);
            var resultVal = (index + val) * coef;
            _progressbar.value = resultVal;
            FillHearts(userPoints);
        }
        #endregion
        #region Hearts
        /// <summary>
        /// Creates one heart per shop entry and fills those whose threshold the score has reached;
        /// for example, a score of 30 fills the hearts for 10 and 30 but not 60.
        /// </summary>
        private void FillHearts(int score)
        {
            foreach (VDShopElement element in _specialEvent.ShopData.data)
            {
                UIVDHeart h = Instantiate(_heartPrefab, _heartContainer);
                h.Init(element.needPoints);
                if(score>= element.needPoints)
                    h.Fill();
                _hearts.Add(h);
            }
        }
        #endregion
        /// <summary>
        /// Chooses between the default and purchased elite pass views from the event's elite pass
        /// check, then updates progress, hearts and the modificator display.
        /// </summary>
        private void RefreshUI()
        {
            VDSaveItem saveItem = _specialEvent.SaveItem;
            bool isElitePassVariant = _specialEvent.IsUserHasElitePass();
            UpdateProgressbar();
            elitePassDefaultView.SetActive(!isElitePassVariant);
            elitePassPurchasedView.SetActive(isElitePassVariant);
            SetModificator();
        }
        
        /// <summary>
        /// While the modificator is active, shows every modificator view and starts a
        /// once-per-second countdown; an inactive modificator leaves the views hidden and the timer
        /// off.
        /// </summary>
        private void SetModificator()
        {
            bool isModificatorActive = _specialEvent.CurrentModificator.IsModificatorActive();
            if (_modificatorView != null && _modificatorView.Length > 0)
            {
                for(int i =0;i<_modificatorView.Length;i++)
                {
                    _modificatorView[i].gameObject.SetActive(_specialEvent.CurrentModificator.IsModificatorActive());
                } 
            }
            if (isModificatorActive)
            {
                Modificator mod = _specialEvent.CurrentModificator;
                if (mod != null)
                {
                    _modificatorTimer.StartUpdater(() => UpdateModificatorTime(mod), 1f);
                }
            }
        }

        /// <summary>
        /// Called once per second by _modificatorTimer. When fewer than one second remains, it
        /// stops the updater and hides the modificator views, so the countdown ends without
        /// reopening the dialog.
        /// </summary>
        private void UpdateModificatorTime(Modificator modificator)
        {
            int leftTime = modificator.GetSecondsLeft();
            _modificatorT.text = TextUtils.SecondsToText(leftTime);
            if (leftTime < 1)
            {
                _modificatorTimer.StopUpdater();
                if (_modificatorView != null && _modificatorView.Length > 0)
                {
                    for(int i =0;i<_modificatorView.Length;i++)
                    {
                        _modificatorView[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the saved point total, the same value the progress bar and hearts use.
        /// </summary>
        private void SetCurrency()
        {
            _currencyT.text = _specialEvent.GetCollectedPointsFromSave().ToString();
        }
    }
}

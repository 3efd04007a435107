/*
 * Start dialog for the event; it checks two entry conditions when it opens, a match-3 level and a
 * completed quest. RefreshData reads both conditions and checks whether the player's stars reach
 * _conditonQuestPrice. RefreshUI picks an overview text from these results. The accept button uses
 * the same cached results to start the event or send the player to the journal or a match-3 level.
 * The cached flags are refreshed only in OnOpen.
 */
using Assets.Scripts.Cutscene;

using UnityEngine;

namespace VD2020
{
    public class VDStartDialog : BaseDialogEventDialog<VDEventItem>
    {
        [SerializeField] TMPro.TextMeshProUGUI _overviewText;
        /// <summary>
        /// Localisation keys by condition state: 0 both met, 1 neither met, 2 only the quest met, 3
        /// only the level met, so all four entries are needed.
        /// </summary>
        [SerializeField] string[] _overviewTextVariants;
        [SerializeField] int _conditonQuestPrice = 1;

        private bool _m3CondStatus;
        private bool _questCondStatus;
        private bool _enoughKeysStatus;

        private Match3LevelConditionNode _m3Cond;
        private CompleteQuestConditionNode _questCond;

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            RefreshData();
            RefreshUI();
        }

        private void RefreshData()
        {
            _m3Cond = _specialEvent.GetCondition<Match3LevelConditionNode>();
            _questCond = _specialEvent.GetCondition<CompleteQuestConditionNode>();

            _m3Cond.Update();
            _questCond.Update();

            _m3CondStatus = _m3Cond.GetState();
            _questCondStatus = _questCond.GetState();

            // With the default price of 1, a player with 0 stars counts as not having enough.
            _enoughKeysStatus = MonoSingleton<GameController>.Instance.GetStars() >= _conditonQuestPrice;
        }

        private void RefreshUI()
        {
            if (_overviewText != null)
            {
                _overviewText.text = GetOverviewText();
            }
        }

        private string GetOverviewText()
        {
            string overviewText = string.Empty;
            var leftToPassM3 = _m3Cond.LeftToPassCondition();
            var leftToPassQuest = _questCond.LeftToPassCondition();

            // Variants with arguments get the remaining counts; variant 1 takes the level count as
            // {0} and the quest count as {1}.
            if (_m3CondStatus && _questCondStatus)
            {
                overviewText = Language.Get(_overviewTextVariants[0], "Events");
            }
            else if (!_m3CondStatus && !_questCondStatus)
            {
                overviewText = string.Format(Language.Get(_overviewTextVariants[1], "Events"), leftToPassM3, leftToPassQuest);
            }
            else if (!_m3CondStatus && _questCondStatus)
            {
                overviewText = string.Format(Language.Get(_overviewTextVariants[2], "Events"), leftToPassM3);
            }
            else if (_m3CondStatus && !_questCondStatus)
            {
                overviewText = string.Format(Language.Get(_overviewTextVariants[3], "Events"), leftToPassQuest);
            }

            return overviewText;
        }

        /// <summary>
        /// Ignored unless the dialog is open. With both conditions met the event starts and its
        /// popup opens. With neither met, enough stars lead to the journal and too few to a match-3
        /// level. The base accept handler runs after any branch.
        /// </summary>
        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                if (_m3CondStatus && _questCondStatus)
                {
                    _specialEvent.OnUserStartEvent();
                    OpenEventDialog();
                }
                else if (!_m3CondStatus && !_questCondStatus)
                {
                    if (_enoughKeysStatus)
                    {
                        OpenJournal();
                    }
                    else
                    {
                        OpenMatch3LevelDialog();
                    }
                }
                else if (!_m3CondStatus && _questCondStatus)
                {
                    OpenMatch3LevelDialog();
                }
                else if (_m3CondStatus && !_questCondStatus)
                {
                    OpenJournal();
                }

                base.OnAcceptButtonClick();
            }
        }

        /// <summary>
        /// Forwarded only while the dialog is open, so calls after closing do nothing here; decline
        /// follows the same rule.
        /// </summary>
        public override void Close()
        {
            if (IsOpened)
            {
                base.Close();
            }
        }

        public override void OnDeclineButtonClick()
        {
            if (IsOpened)
            {
                base.OnDeclineButtonClick();
            }
        }

        private void OpenJournal()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("JournalDialog", null, new object[0]);
        }

        private void OpenMatch3LevelDialog()
        {
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
        }

        private void OpenEventDialog()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, new object[] { _specialEvent });
        }
    }
}

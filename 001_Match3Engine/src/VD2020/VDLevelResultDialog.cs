/*
 * Level-end reward panel that shows the points earned on the last level. When a modificator is
 * active, it first counts the text up to the multiplied amount and then flies currency icons into
 * a counter. That counter, _currencyDialog, is reparented under a HUD object at the starting total
 * and updated to the saved total when the flight ends; Close moves it back under this dialog. The
 * saved total already includes the multiplied points, so the starting value is found by
 * subtracting them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VD2020
{
    public class VDLevelResultDialog: BaseUIPartDialog
    {
        [SerializeField] private GameObject _modificatorView;
        
        [SerializeField] private TextMeshProUGUI _rewardText;
        [SerializeField] private Image _currencyImg;
        [SerializeField] private ParticleSystem _effect;
        
        [SerializeField] private CurrencyLevelEndDialog _currencyDialog;
        [SerializeField] private Vector3 _currencyDialogRootPosition;
        [SerializeField] private string _currencyParentRootId;
        [SerializeField] private RectTransform _currencyStartAnimPoint;
        [SerializeField] private RewardAnimSetting _currencyAnimSettings;

        
        /// <summary>
        /// Test switch that forces the multiplier animation with a multiplier of 2 even when no
        /// modificator is active.
        /// </summary>
        [SerializeField] [Header("Test")] private bool _forceModificatorView = false;
        [SerializeField] [Header("Currency Fly Settings")] private bool _playCurrencyAnim =true;

        
        VDEventItem _eventItem = null;

        
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            _eventItem = _specialEvent as VDEventItem;
            if (!_eventItem.IsUserStartEvent())
            {
                CloseImmideatly();
                return;
            }
            int points = _eventItem.LastAddedScores;
            bool isModificatorActive = _eventItem.CurrentModificator.IsModificatorActive();
            int modValue = GetModValue(isModificatorActive);
            SetRewardText(points );
            _modificatorView.gameObject.SetActive(isModificatorActive);
            _currencyImg.sprite = _eventItem.GetCurrencySprite();

            // Example: 250 saved points, 10 earned and a multiplier of 3 give 250 - 30 = 220 as
            // the counter's starting value.
            int previousCount = _eventItem.GetCollectedPointsFromSave() - points * modValue;
            
            SetCurrencyDialog(previousCount);
            
            // With a modificator, the count-up coroutine starts the currency flight itself once it
            // finishes; without one, the flight starts directly with the multiplied total.
            if (isModificatorActive || _forceModificatorView)
            {
                _modificatorView.gameObject.SetActive(true);
                StartCoroutine(PlayModAnim(points, modValue));
            }
            else if(_playCurrencyAnim)
            {
                points = points * modValue;
                StartCoroutine(PlayCurrencyAnim(points));
            }
        }

        /// <summary>
        /// Counts the text from rewardCount up to rewardCount * modValue. Each step adds (100 +
        /// remaining) / 100 in integer math, which is at least 1 and never more than what remains,
        /// so the loop ends exactly on the target. With 500 to add, the first step is 6 and the
        /// steps shrink toward 1; with 10 points at x3, it adds 20, one point per 0.05 seconds.
        /// </summary>
        private IEnumerator PlayModAnim(int rewardCount, int modValue)
        {
            yield return new WaitForSeconds(1f);
            int added = 0;
            int addedStep = 1;
            int coef = 100;
            int addPointsValue = (rewardCount * modValue) - rewardCount;
            while (added < addPointsValue)
            {
                added += addedStep * ((coef + addPointsValue - added) / coef);
                SetRewardText(rewardCount + added);
                yield return new WaitForSeconds(0.05f);
            }

            _effect.Stop();
            _effect.Play();
            if(_playCurrencyAnim)
                StartCoroutine(PlayCurrencyAnim(rewardCount * modValue));
        }

        private void SetRewardText(int points)
        {
            _rewardText.text = "+"+points.ToString();

        }

        /// <summary>
        /// Returns the live modificator's value when active, 2 when only the test switch is on, and
        /// 1 otherwise.
        /// </summary>
        private int GetModValue(bool isModActive)
        {
            int modValue = 1;
            if (isModActive)
            {
                modValue = _eventItem.CurrentModificator.ModificatorValue;
            }
            else if (_forceModificatorView)
            {
                modValue = 2;
            }

            return modValue;
        }

        /// <summary>
        /// Does nothing when the HUD has no child named by _currencyParentRootId. Otherwise it sets
        /// the counter's text and sprite, moves it under that child with identity rotation and unit
        /// scale, and places it at the configured anchored position.
        /// </summary>
        private void SetCurrencyDialog(int prevCount)
        {
            Transform currencyParent = MonoSingleton<LevelLoadController>.Instance.HUDGetter.transform.Find(_currencyParentRootId);
            if (currencyParent != null)
            {
                _currencyDialog.SetText(prevCount.ToString());
                _currencyDialog.SetImage(_eventItem.GetCurrencySprite());
                RectTransform rect = _currencyDialog.GetComponent<RectTransform>();
                var transform1 = rect;
                transform1.SetParent(currencyParent);
                var transform = transform1.transform;
                transform.localRotation = Quaternion.identity;
                transform.localScale = Vector3.one;
                rect.anchoredPosition = _currencyDialogRootPosition;
               _currencyDialog.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// After a one-second wait, flies totalCount rewards along a Bezier curve from the start
        /// point to the counter's end point, then shows the saved total in the counter.
        /// </summary>
        private IEnumerator PlayCurrencyAnim(int totalCount)
        {
            yield return new WaitForSeconds(1f);
            Vector3 startPos = _currencyStartAnimPoint.position;
            Vector3 endPos = _currencyDialog.currencyEndAnimPoint.position;
            UIFlyingAnimParams animParams = new UIFlyingAnimParams();
            animParams.startPoint = startPos;
            animParams.endPoint = endPos;
            animParams.totalRewardCount = totalCount;
            animParams.flyingAnimType = FlyingElementAnimType.BezierCurve;
            animParams.flyingSettings = _currencyAnimSettings;
            animParams.onFlyingFinished = () =>
            {
                _currencyDialog.SetText(_eventItem.GetCollectedPointsFromSave().ToString());
            };
            MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(animParams);
        }

        /// <summary>
        /// Returns the counter to this dialog before closing, since SetCurrencyDialog may have
        /// moved it under the HUD.
        /// </summary>
        public override void Close()
        {
            _currencyDialog.transform.SetParent(transform);
            base.Close();
        }
    }
}

/*
 * Builds the event's reward track. For each shop entry it instantiates a UI element, works out the
 * default and elite reward states from the saved point total and saved claims, and writes those
 * states back into the save item. Init must run before UpdateContainer, since it supplies the
 * data, the event and the element list. After building, it tries the event's FUE when a default
 * reward is claimable, and a coroutine scrolls the content toward the user's progress; a scroll
 * callback keeps the progress bar moving with the content.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using SpecialEvents.Analytics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VD2020;

namespace VD2020
{
    public class VDItemsContainer: UIContainerWithPool<UILockedObject, BaseLockedObject>
    {
        [SerializeField] private RectTransform _progressBar;
        [SerializeField] private RectTransform _content;
        [SerializeField] private RectTransform _viewPortRect;
        private VDShopData _data;
        private List<UIVDShopElement> _uiElements;
        private VDEventItem _eventItem;

        /// <summary>
        /// Viewport rect captured once in Init and used by UpdateRewardsVisibility.
        /// </summary>
        private Rect _rectOfViewport;
        

        public void Init(VDShopData data, VDEventItem eventItem)
        {
            _data = data;
            _eventItem = eventItem;
            _uiElements = new List<UIVDShopElement>();
            _rectOfViewport = _viewPortRect.rect;
        }

        public void UpdateContainer()
        {
            bool fueShow = false;
            foreach (VDShopElement element in _data.data)
            {
                UIVDShopElement item = (UIVDShopElement) Instantiate(elementTemplate, elementsRoot);
                UIVDElementState eliteStatus = GetEliteStatusByNeededPoints(element.needPoints);
                UIVDElementState defaultStatus = GetDefaultStatusByNeededPoints(element.needPoints);
                // States are stored in the save keyed by the entry's needPoints, the same key the
                // status lookups below read.
                _eventItem.SaveItem.AddDefaultRewardItem(element.needPoints, defaultStatus);
                _eventItem.SaveItem.AddEliteRewardItem(element.needPoints, eliteStatus);
                item.Init(element, defaultStatus, eliteStatus, _eventItem);
                // The FUE is tried only when at least one default reward is Opened, meaning
                // reached but not yet Received.
                fueShow = fueShow || defaultStatus == UIVDElementState.Opened;
                _uiElements.Add(item);
            }

            if (fueShow)
            {
                bool res = GameController.Instance.FUE.TryShowFUEConditionsByName("vd2020_fue");
                if(res)
                    EventManager.Instance.Call<IVDAnalytics>(x=>x.OnVDFUE());
            }
            
            StartCoroutine(SetResetContentPosition());
        }

        public UIVDShopElement GetFirstOpenedElementRectTranform()
        {
            UIVDShopElement element = _uiElements[0];
            return element;
        }
        protected override string GetKey(BaseLockedObject origin) => origin.Id;

        
        /// <summary>
        /// Without the elite pass every elite reward is Closed. With it, a reached threshold yields
        /// Received if the save says so and Opened otherwise, including when the save has no entry
        /// yet.
        /// </summary>
        private UIVDElementState GetEliteStatusByNeededPoints(int neededPoints)
        {
            UIVDElementState result = UIVDElementState.Closed;
            //no elite pass means nothing to show!
            if (_eventItem.IsUserHasElitePass())
            {
                int userPoints = _eventItem.GetCollectedPointsFromSave();
                if (userPoints >= neededPoints)
                {
                    if (_eventItem.SaveItem.IsEliteRewardsHasKey(neededPoints))
                    {
                        result = _eventItem.SaveItem.GetEliteElementStatusByIndex(neededPoints);
                        if (result != UIVDElementState.Received)
                            result = UIVDElementState.Opened;
                    }
                    else
                    {
                        result = UIVDElementState.Opened;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same rules as the elite status minus the pass check: below the threshold it is Closed, a
        /// reached entry saved as Received stays Received, and any other reached entry becomes
        /// Opened.
        /// </summary>
        private UIVDElementState GetDefaultStatusByNeededPoints(int neededPoints)
        {
            UIVDElementState result = UIVDElementState.Closed;
            int userPoints = _eventItem.GetCollectedPointsFromSave();
            if (userPoints >= neededPoints)
            {
                if (_eventItem.SaveItem.IsDefaultRewardsHasKey(neededPoints))
                {
                    result = _eventItem.SaveItem.GetDefaultElementStatusByIndex(neededPoints);
                    if (result != UIVDElementState.Received)
                        result = UIVDElementState.Opened;
                }
                else
                {
                    result = UIVDElementState.Opened;
                }
            }
               

            return result;
        }

        /// <summary>
        /// Sets the progress bar's x to the content's x plus a fixed 100 and leaves its y
        /// unchanged, so the bar scrolls with the rewards.
        /// </summary>
        public void OnScrollViewValueChanged(Vector2 changedValue)
        {
            _progressBar.anchoredPosition = new Vector2(_content.anchoredPosition.x+100, _progressBar.anchoredPosition.y);
        }

        /// <summary>
        /// Waits 0.1 seconds before reading sizes and the slider, then shifts the content left by
        /// the filled fraction of its width; fractions under 0.3 leave it at the start. Example: a
        /// slider at 60 of 100 and a width of 2000 put the content at x = -1200.
        /// </summary>
        IEnumerator SetResetContentPosition()
        {
            yield return new WaitForSeconds(0.1f);
            var sizeX = _content.sizeDelta.x;
            Slider progressSlider = _progressBar.GetComponent<Slider>();
            float coeff = progressSlider.value/progressSlider.maxValue;
            if (coeff < 0.3f)
                coeff = 0;
            Vector2 newPos = new Vector2(-1*coeff*sizeX,0);
            _content.anchoredPosition = newPos;
        }

        /// <summary>
        /// An element counts as visible when either corner of its rect lies inside the stored
        /// viewport rect.
        /// </summary>
        private void UpdateRewardsVisibility()
        {
            foreach (UIVDShopElement el in _uiElements)
            {
                Rect rect = el.GetComponent<RectTransform>().rect;
                bool visible = _rectOfViewport.Contains(rect.max) || _rectOfViewport.Contains(rect.min);
                el.ShowObject(visible);
            }
        }
        
    }
}

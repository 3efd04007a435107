/*
 * Builds and sends two custom analytics events for the last-chance offer, one when the offer is
 * shown and one when it is bought. Each public method fills a fresh DTO with its arguments plus
 * the same player context read at call time: the numeric offer segments, the level of the default
 * match-3 mode, the depositor flag and the major bundle version. It then hands the DTO to
 * DevToDevSystem.Custom. The attributes on each DTO give the event name and the parameter key used
 * for every field.
 */
using Assets.Scripts.Core;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Match3Engine;

namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Payload for the show-up event; isClientDepositor is sent as a bool in this event.
    /// </summary>
    [AnalyticsEventName("ValentLastChanceShowUp")]
    public class LastChanceOfferShowUpDto
    {
        [AnalyticsParameterName("segments")]
        public int[] segments;

        [AnalyticsParameterName("prize_showed")]
        public string prizeShowed;


        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        
        /// <summary>
        /// Passed through unchanged from the caller's isAuto argument; the code does not restrict
        /// it to 0 or 1.
        /// </summary>
        [AnalyticsParameterName("is_auto")]
        public int isAuto;

        [AnalyticsParameterName("level_id")]
        public int levelId;


        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    [AnalyticsEventName("ValentLastChancePurchase")]
    public class LastChanceOfferPurchaseDto
    {
        [AnalyticsParameterName("segments")]
        public int[] segments;

        [AnalyticsParameterName("prize")]
        public string prize;

        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;


        [AnalyticsParameterName("coins_price")]
        public int price;

        [AnalyticsParameterName("level_id")]
        public int levelId;


        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }


    [CreateAssetMenu(fileName = "LastChanceAnalytics", menuName = "Scriptable Objects/Analytics/LastChanceAnalytics")]
    public class LastChanceAnalyticsImpl : ScriptableObject, ILastChanceAnalytics
    {
        /// <summary>
        /// Level, depositor flag and bundle version are read fresh on every call, so they reflect
        /// the player's state at the moment of purchase.
        /// </summary>
        public void OnLastChanceOfferPurchase(string prize, int timeToEnd, int price)
        {
            LastChanceOfferPurchaseDto dto = new LastChanceOfferPurchaseDto();
            dto.segments = GetUserSegments();
            dto.prize = prize;
            dto.timeToEnd = timeToEnd;
            dto.price = price;
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
            dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
            dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
            DevToDevSystem.Instance.Custom(dto);
        }

        public void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto)
        {
            LastChanceOfferShowUpDto dto = new LastChanceOfferShowUpDto();
            dto.segments = GetUserSegments();
            dto.prizeShowed = prizeShowed;
            dto.timeToEnd = timeToEnd;
            dto.isAuto = isAuto;
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
            dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
            dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
            DevToDevSystem.Instance.Custom(dto);
        }


        /// <summary>
        /// Keeps only the active segment names that parse as integers, in enumeration order; for
        /// example {"3", "vip", "12"} gives [3, 12], and no numeric segments gives an empty array
        /// rather than null.
        /// </summary>
        private int[] GetUserSegments()
        {
            IOfferManager offerManager = GameManager.Managers.OfferManagerGetter;
            IEnumerator<string> segments = offerManager.GetActiveSegemtns().GetEnumerator();
            List<int> ints = new List<int>();
            int val;
            while (segments.MoveNext())
            {
                if (int.TryParse(segments.Current, out val))
                    ints.Add(val);
            }

            int[] arr = new int[ints.Count];
            ints.CopyTo(arr);
            return arr;
        }
    }
}

/*
 * Builds and sends analytics events. Each On... method creates a fresh DTO, copies its arguments
 * in, adds shared context read from game state at call time, and passes the object to
 * DevToDevSystem.Custom. The shared context is the level of the Default match-3 mode, whether IAP
 * history marks the player as a depositor, and the major bundle version. The two elite-pass events
 * also carry the player's active offer segments from GetUserSegments. No state is kept between
 * calls, so the methods can run in any order, and each call reads the singletons and managers
 * again.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Match3Engine;

namespace SpecialEvents.Analytics
{
    /// <summary>
    /// Created as an asset from the editor's Create menu under the given path.
    /// </summary>
    [CreateAssetMenu(fileName = "VDAnalytics", menuName = "Scriptable Objects/Analytics/VDAnalytics")]
    public class VDAnalyticsImpl : ScriptableObject, IVDAnalytics, IEventHandler
    {
        public void OnVDStart()
        {
            var data = new VDStartDto();
            // The level comes from the Default match-3 mode and is read at send time, so it
            // reflects progress when the event fires.
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        public void OnVDFUE()
        {
            var data = new VDFUEDto();
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        /// <summary>
        /// tier, prize and prizeType are forwarded as given. levelIdEvent is the caller's event
        /// level and levelId is the Default-mode level, so the two can differ.
        /// </summary>
        public void OnVDPrize(string tier, string prize, string prizeType, int levelIdEvent)
        {
            var data = new VDPrizeDto();
            data.tier = tier;
            data.prize = prize;
            data.prizeType = prizeType;
            data.levelIdEvent = levelIdEvent;
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        /// <summary>
        /// x2EndTime, levelIdEvent and sourceId are copied unchanged, and the shared context is
        /// added after them.
        /// </summary>
        public void OnVDX2Activate(int x2EndTime, int levelIdEvent, string sourceId)
        {
            var data = new VDX2ActivationDto();
            data.x2EndTime = x2EndTime;
            data.levelIdEvent = levelIdEvent;
            data.sourceId = sourceId;
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        /// <summary>
        /// The status argument goes into the result key. No depositor flag is set because the DTO
        /// has no field for one.
        /// </summary>
        public void OnVDElitePassPurchase(string price, string status)
        {
            var data = new VDElitePassPurchaseDto();
            data.segments = GetUserSegments();
            data.price = price;
            data.result = status;
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        /// <summary>
        /// Like the purchase event, this adds the player's segments, and it also sets the depositor
        /// flag.
        /// </summary>
        public void OnVDElitePassShow(int isAuto)
        {
            var data = new VDElitePassShowDto();
            data.segments = GetUserSegments();
            data.isAuto = isAuto;
            data.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            data.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
            data.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

            MonoSingleton<DevToDevSystem>.Instance.Custom(data);
        }

        /// <summary>
        /// Keeps only the segment ids that parse as integers and drops the rest. For example,
        /// active segments "3", "vip" and "12" give [3, 12], and no active segments give an empty
        /// array. The list is copied into an exact-length array because the DTO fields are int[].
        /// </summary>
        private int[] GetUserSegments()
        {
            var offerManager = GameManager.Managers.OfferManagerGetter;
            var segments = offerManager.GetActiveSegemtns().GetEnumerator();
            var retSegments = new System.Collections.Generic.List<int>();
            int result;
            while (segments.MoveNext())
            {
                // When the parse fails, result is not added, so non-numeric segment names leave no
                // trace in the event.
                if (int.TryParse(segments.Current, out result))
                {
                    retSegments.Add(result);
                }
            }

            var retSegmentsArr = new int[retSegments.Count];
            retSegments.CopyTo(retSegmentsArr);

            return retSegmentsArr;
        }
    }
}

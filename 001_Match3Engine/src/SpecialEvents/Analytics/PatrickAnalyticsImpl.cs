/*
 * Turns event callbacks into analytics DTOs and sends them through DevToDev. Each payload also
 * carries the player's default match-3 level, whether the player has made a purchase, and the
 * major bundle version. All three are read at the moment of sending.
 */
using Assets.Scripts.Core;
using Core;
using static GameManager.Match3Module;
using UnityEngine;

namespace SpecialEvents.Analytics
{
    [CreateAssetMenu(fileName = "PatrickAnalytics", menuName = "Scriptable Objects/Analytics/PatrickAnalytics")]
    public class PatrickAnalyticsImpl : ScriptableObject, IPatrickAnalytics
    {
        [SerializeField] private string _defaultPrizeName = "default";
        [SerializeField] private string _prizeName = "prize";
        
        public void OnEventStarted()
        {
            var dto = new PatrickStartDto();
            var match3Type = Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default);
            dto.levelId = match3Type.GetMatch3Level();
            dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
            dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
            DevToDevSystem.Instance.Custom(dto);
        }
        
        public void OnPrizeReceived(string prizeId, int eventLevelId)
        {
            var dto = new PatrickPrizeDto();
            // With the default serialized value, prizeId "5" becomes "prize_5". Every prize is
            // reported with the same _defaultPrizeName as its type.
            dto.prize = $"{_prizeName}_{prizeId}";
            dto.prizeType = _defaultPrizeName;
            dto.prizeLevel = eventLevelId;
            // The level reported is the regular match-3 progress, while eventLevelId above carries
            // the event level.
            var match3Type = Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default);
            dto.levelId = match3Type.GetMatch3Level();
            dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
            dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
            DevToDevSystem.Instance.Custom(dto);
        }
    }
}

/*
 * Builds tournament analytics records: TrackEnd and TrackShowUp each fill a new DTO and pass it to
 * AnalyticsController.TrackCustom. Both DTOs get the tournament id, the current default match-3
 * level, the depositor flag from IAP history and the major bundle version. TrackEnd adds ranking,
 * final score and goal name, while TrackShowUp adds the auto and cutscene flags and time left.
 * Neither method keeps state.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using UnityEngine;

[NodeGroup("Tournament")]
public class TournamentAnalyticsPart : EventPart
{
    public TournamentAnalyticsPart()
    {
    }

    public override void OnInit()
    {
    }

    public void TrackEnd(TournamentPart tournamentPart)
    {
        var tournamentEndDto = new AnalyticsDto.TournamentEndDto();
        tournamentEndDto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(
            Match3Engine.Match3Type.Default).GetMatch3Level();
        tournamentEndDto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        tournamentEndDto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
        tournamentEndDto.ranking = tournamentPart.Position;
        tournamentEndDto.finalScore = tournamentPart.Scores;
        tournamentEndDto.groupId = 0;
        tournamentEndDto.tournamentType = 0;
        tournamentEndDto.tournamentId = tournamentPart.Id;
        // The `as` cast yields null when EventItem is not a TournamentEventItem, so reading goalId
        // then throws; otherwise the id is cast to TournamentGoals and the enum member's name is
        // sent.
        tournamentEndDto.team =
            ((TournamentGoals) (tournamentPart.EventItem as TournamentEventItem).goalId).ToString();
        AnalyticsController.Instance.TrackCustom(tournamentEndDto);
    }
    
    public void TrackShowUp(TournamentPart tournamentPart, bool isAuto, bool isCutSceneViwed)
    {
        var tournamentShowUpDto = new AnalyticsDto.TournamentShowUpDto();
        tournamentShowUpDto.isAuto = isAuto;
        // Untimed events report -1; timed ones report seconds left clamped at zero, so an event 5
        // seconds past its end sends 0.
        tournamentShowUpDto.timeToEnd = !(tournamentPart.EventItem).IsTimedEvent()
            ? -1
            : Mathf.Max((tournamentPart.EventItem).GetSecondsLeft(), 0);
        tournamentShowUpDto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(
            Match3Engine.Match3Type.Default).GetMatch3Level();
        tournamentShowUpDto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        tournamentShowUpDto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
        tournamentShowUpDto.isCutSceneViewed = isCutSceneViwed;
        tournamentShowUpDto.tournamentType = 0;
        tournamentShowUpDto.tournamentId = tournamentPart.Id;
        AnalyticsController.Instance.TrackCustom(tournamentShowUpDto);
    }
}

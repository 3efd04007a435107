/*
 * Holds saved tournament state: a list of per-tournament records, a joined counter and a
 * colour-goal id, each stored under a short key. Attributes register the class under identifier 3
 * and route it through a subclass serializer, while the nested TournamentPart records use an
 * extended save-item serializer.
 */
using System.Collections.Generic;

/// <summary>
/// Identificator Value: 3
/// </summary>
[ClassIdentificator(3)]
[GameDevWare.Serialization.TypeSerializer(typeof(SubClassSerializer<TournamentEventSaveItem>))]
public class TournamentEventSaveItem : BaseUniversalSaveItem
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="TournamentEventSaveItem"/>.
    /// </summary>
    public TournamentEventSaveItem()
    {
        // Starts with an empty list, so a new item never exposes a null ps.
        this.ps = new List<TournamentPart>();
    }

    [ExtendedDataMember("ps")]
    public List<TournamentPart> ps { get; set; }

    [ExtendedDataMember("j")]
    public int joined { get; set; }

    [ExtendedDataMember("cid")]
    public int сolorGoalId { get; set; }

    [GameDevWare.Serialization.TypeSerializer(typeof(ExtendedSaveItemSerializer<TournamentPart>))]
    public class TournamentPart
    {
        [ExtendedDataMember("id")]
        public string id;
        [ExtendedDataMember("t")]
        public M3Tournaments.M3TournamentType type;
        [ExtendedDataMember("st")]
        public M3Tournaments.M3TournamentStatus status;
        [ExtendedDataMember("et")]
        public int endTime;
        [ExtendedDataMember("n")]
        public int position;
        [ExtendedDataMember("s")]
        public int scores;
        [ExtendedDataMember("l")]
        public int league;
        /// <summary>
        /// Key "ps" repeats the outer list's key, but here it belongs to the nested type.
        /// </summary>
        [ExtendedDataMember("ps")]
        public int prevScores;
    }
}

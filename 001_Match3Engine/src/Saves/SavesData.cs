/*
 * The player's whole save, written as one object (data.json, and the state sent to the game server):
 * the progress (currencies, level, first-time flags), the boosters owned and the ends of their
 * unlimited use, the scene to start in, the special events', tournaments', roulette's, AB tests',
 * skill's, level-in-progress and user feedback's blocks, the fixes applied to old progress, the
 * cross-game currencies, the purchase, daily bonus, ads and sessions histories, the user's inputs.
 * Blocks whose classes belong to parts of the game built on their own (quests, locations, daily
 * challenges, invitations, journal) are kept in the other files of this partial class (each block
 * there starts as a new one, so a save without it reads back with an empty block). Version is the
 * save format's: 4 for this one; older saves (1 to 3, flat JSON read by SaveSerializerV1..V3) are
 * migrated by SavesSerialization.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<SavesData>))]
public partial class SavesData : IMainSavesData
{
    public const int CurrentVersion = 4;
    public const string FirstScene = "GardenScene";

    [ExtendedDataMember("v", DataMemberSerializationOptions.EncodeDefaultValue)]
    public int Version { get; set; }

    [ExtendedDataMember("p")]
    public ProgressData Progress { get; set; }

    [ExtendedDataMember("b")]
    public List<BoostersSaveItem> Boosters { get; set; }

    // The end (unix time) of each booster's unlimited use, by booster type.
    [ExtendedDataMember("ib", DataMemberSerializationOptions.OmitIfNull)]
    public Dictionary<int, int> InfiniteBoosters { get; set; }

    [ExtendedDataMember("sc", DataMemberSerializationOptions.Compact)]
    public string LastScene { get; set; }

    [ExtendedDataMember("se")]
    public SpecialEventsBlock SpecialEvents { get; set; }

    [ExtendedDataMember("m3")]
    public Match3Block Match3Block { get; set; }

    [ExtendedDataMember("sk")]
    public SkillBlock SkillBlock { get; set; }

    [ExtendedDataMember("tb")]
    public TournamentBlock TB { get; set; }

    [ExtendedDataMember("uf")]
    public UserFeedbackBlock UF { get; set; }

    [ExtendedDataMember("rl")]
    public RouletteBlock Roulette { get; set; }

    [ExtendedDataMember("abt")]
    public ABSavesData ABT { get; set; }

    [ExtendedDataMember("fx")]
    public List<string> Fixes { get; set; }

    [ExtendedDataMember("gr")]
    public CrossResourcesBlock GR { get; set; }

    [ExtendedDataMember("iap")]
    public IAPHistory IAPH { get; set; }

    [ExtendedDataMember("db")]
    public DailyBonusBlock DB { get; set; }

    [ExtendedDataMember("ads")]
    public AdsHistory ADH { get; set; }

    [ExtendedDataMember("sh")]
    public SessionsHistory SH { get; set; }

    [ExtendedDataMember("in")]
    public InputBlock IB { get; set; }

    [ExtendedDataMember("ih")]
    public InvitationHistory IH { get; set; }

    [ExtendedDataMember("spp", DataMemberSerializationOptions.Compact)]
    public bool spendPrediction { get; set; }

    // The version (the game server's date) of the account's saves on the game server that this save was
    // last pushed as or taken from; 0 for a save that never met them (ConflictResolver).
    [ExtendedDataMember("sv", DataMemberSerializationOptions.Compact)]
    public long ServerVersion { get; set; }

    public SavesData()
    {
        Version = CurrentVersion;
        LastScene = FirstScene;
        spendPrediction = true;
        ApplyData();
    }

    // A new player's save: the progress starts now.
    public static SavesData CreateNew()
    {
        var data = new SavesData();
        var now = DateTimeUtils.GetCurrentTime();
        data.Progress.CreateTime = now;
        // A new player is on the first level.
        data.Progress.Match3Level = 1;
        data.IAPH.RegistrationTime = now;
        return data;
    }

    // Brings the save up to date before it is written.
    public void UpdateData()
    {
        Version = CurrentVersion;
    }

    // Fills whatever a save read from an older game left out, so that every block is there.
    public void ApplyData()
    {
        if (Progress == null) Progress = new ProgressData();
        if (Boosters == null) Boosters = new List<BoostersSaveItem>();
        if (InfiniteBoosters == null) InfiniteBoosters = new Dictionary<int, int>();
        if (string.IsNullOrEmpty(LastScene)) LastScene = FirstScene;
        if (SpecialEvents == null) SpecialEvents = new SpecialEventsBlock();
        if (Match3Block == null) Match3Block = new Match3Block();
        if (SkillBlock == null) SkillBlock = new SkillBlock();
        if (TB == null) TB = new TournamentBlock();
        if (UF == null) UF = new UserFeedbackBlock();
        if (Roulette == null) Roulette = new RouletteBlock();
        if (ABT == null) ABT = new ABSavesData();
        if (Fixes == null) Fixes = new List<string>();
        if (GR == null) GR = new CrossResourcesBlock();
        if (IH == null) IH = new InvitationHistory();
        if (IAPH == null) IAPH = new IAPHistory();
        if (DB == null) DB = new DailyBonusBlock();
        if (ADH == null) ADH = new AdsHistory();
        if (SH == null) SH = new SessionsHistory();
        if (IB == null) IB = new InputBlock();
        if (IB.list == null) IB.list = new List<InputSaveItem>();
    }

    public int GetBoosterCount(BoosterType type)
    {
        var item = Boosters.Find(x => x != null && x.Type == type);
        return item == null ? 0 : item.Count;
    }

    public void SetBoosterCount(BoosterType type, int count)
    {
        var item = Boosters.Find(x => x != null && x.Type == type);
        if (item == null)
        {
            item = new BoostersSaveItem { Type = type };
            Boosters.Add(item);
        }
        item.Count = count < 0 ? 0 : count;
    }

    public void AddBoosters(BoosterType type, int count)
    {
        SetBoosterCount(type, GetBoosterCount(type) + count);
    }

    public int GetInfiniteBoosterEndTime(BoosterType type)
    {
        int end;
        return InfiniteBoosters.TryGetValue((int)type, out end) ? end : 0;
    }

    public void SetInfiniteBoosterEndTime(BoosterType type, int endTime)
    {
        InfiniteBoosters[(int)type] = endTime;
    }

    // The boosters owned, by type (those with none left out).
    public Dictionary<BoosterType, int> GetBoosters()
    {
        var result = new Dictionary<BoosterType, int>();
        foreach (var item in Boosters)
        {
            if (item != null && item.Count > 0)
                result[item.Type] = item.Count;
        }
        return result;
    }
}

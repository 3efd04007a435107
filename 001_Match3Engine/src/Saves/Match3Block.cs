/*
 * The match-3 level in progress: which level and kind of level it is, the moves made and the
 * boosters chosen before it started, and the AB-test group the level was played under. The game
 * keeps it while a level is being played (so a level left by quitting the app counts as lost at the
 * next start) and CleanMatch3Data forgets it when the level ends or is left.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<Match3Block>))]
public class Match3Block
{
    [ExtendedDataMember("ab", DataMemberSerializationOptions.Compact)]
    public string AbGroup { get; set; }

    [ExtendedDataMember("l", DataMemberSerializationOptions.Compact)]
    public int Level { get; set; }

    [ExtendedDataMember("t", DataMemberSerializationOptions.Compact)]
    public int LevelType { get; set; }

    [ExtendedDataMember("s", DataMemberSerializationOptions.Compact)]
    public bool Started { get; set; }

    [ExtendedDataMember("m", DataMemberSerializationOptions.Compact)]
    public int MovesMade { get; set; }

    [ExtendedDataMember("b", DataMemberSerializationOptions.Compact)]
    public List<int> SelectedBoosters { get; set; }

    public Match3Block()
    {
        SelectedBoosters = new List<int>();
    }

    public void StartMatch3(int level, int levelType)
    {
        CleanMatch3Data();
        Level = level;
        LevelType = levelType;
        Started = true;
    }

    public void CleanMatch3Data()
    {
        Level = 0;
        LevelType = 0;
        Started = false;
        MovesMade = 0;
        SelectedBoosters.Clear();
    }
}

/*
 * Holds, for one A/B group, the list of level variants (text assets) for each level id, plus the
 * test id. GetLevelAsset turns a 1-based previous variant into an index, keeps it if valid, and
 * otherwise draws a random one. It returns the variant again as a 1-based number with the asset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ABSettings : ScriptableObject
{
    private const string PATH_TO_AB_LEVELS = "/SettingsBundles/AB/Levels";
    private const string PATH_TO_ORIGINAL_LEVELS = "/SettingsBundles/Levels/st{0}.xml";

    [SerializeField] private string _levelNamePattern;
    [SerializeField] private int _testingId;
    [SerializeField] private List<ABLevelSettings> _levels;

    public int GetTestingId()
    {
        return _testingId;
    }

    public ABLevelAsset GetLevelAsset(int levelId, int prevVariant)
    {
        // Takes the first entry with a matching id, so any later duplicates of that level id are
        // ignored.
        var levelSettings = _levels.FirstOrDefault(x => x.LevelId == levelId);

        if (levelSettings != null)
        {
            // Variant 0 becomes index -1 and forces a random pick. Example: with 2 variants,
            // prevVariant 3 gives idx 2, which is out of range, so Random.Range(0, 2) picks 0 or
            // 1.
            int idx = prevVariant - 1;

            if (idx < 0 || idx >= levelSettings.GetVariantsCount())
                idx = Random.Range(0, levelSettings.GetVariantsCount());

            // Converts back to the 1-based numbering that callers store and pass in again.
            return new ABLevelAsset(idx + 1, levelSettings.GetLevelAsset(idx));
        }

        return null;
    }
}

[System.Serializable]
public class ABLevelSettings
{
    [SerializeField] private int _levelId;
    [SerializeField] private List<TextAsset> _variants;

    public int LevelId => _levelId;

    public int GetVariantsCount()
        => _variants.Count();

    public TextAsset GetLevelAsset(int index)
        => _variants[index];

    /// <summary>
    /// Stores the given list itself, replacing any earlier level id and variants.
    /// </summary>
    public void FillData(int levelId, List<TextAsset> variants)
    {
        _levelId = levelId;
        _variants = variants;
    }
}

/// <summary>
/// Pairs a 1-based variant number with its level text asset.
/// </summary>
public class ABLevelAsset
{
    public readonly int variant;
    public readonly TextAsset asset;

    public ABLevelAsset(int pVariant, TextAsset pAsset)
    {
        variant = pVariant;
        asset = pAsset;
    }
}

/// <summary>
/// The result handed to callers of ABController: group name, chosen variant asset, and the group's
/// test id.
/// </summary>
public class ABLevelData
{
    public readonly string ABGroupName;
    public readonly ABLevelAsset asset;
    public readonly int abTestingId;

    public ABLevelData(string groupName, ABLevelAsset pAsset, int pTestingId)
    {
        ABGroupName = groupName;
        asset = pAsset;
        abTestingId = pTestingId;
    }
}

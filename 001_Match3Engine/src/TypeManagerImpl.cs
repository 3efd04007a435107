/*
 * Resolves a Match3Type to a ScriptableObject asset that implements IMatch3Manager by searching a
 * serialized list of type-to-asset entries. When no entry or no IMatch3Manager is found, it uses
 * the Default entry instead. SetCurrentMatch3Type caches the chosen manager, and
 * GetCurrentMatch3Type selects Default on first use. Both setting and looking up also record the
 * type currently held by LevelLoadController.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "TypeManager", menuName = "Match3Type/TypeManager")]
internal class TypeManagerImpl : ScriptableObject, ITypeManager
{
    /// <summary>
    /// Find returns the first entry whose Type matches, so a later duplicate for the same type is
    /// never used.
    /// </summary>
    public List<GetType> GetType = new List<GetType>();

    public Match3Engine.Match3Type CurrentMatch3Type;

    public Match3Engine.Match3Type CurrentTypeByLevelController;

    public IMatch3Manager CurrentIMatch3Manager;


    public IMatch3Manager GetCurrentMatch3Type()
    {
        if (CurrentIMatch3Manager == null)
            SetCurrentMatch3Type(Match3Engine.Match3Type.Default);

        return CurrentIMatch3Manager;
    }

    public void SetCurrentMatch3Type(Match3Engine.Match3Type match3Type)
    {
        CurrentMatch3Type = match3Type;

        var mngr = GetType.Find(x => x.Type == match3Type);
        // The as cast gives null when the entry is missing or its asset does not implement
        // IMatch3Manager, which triggers the Default fallback below.
        CurrentIMatch3Manager = mngr?.GetSO as IMatch3Manager;
        if (CurrentIMatch3Manager == null)
            SetCurrentMatch3Type(Match3Engine.Match3Type.Default);

        CurrentTypeByLevelController = Match3Engine.LevelLoadController.Match3Type;
    }

    public IMatch3Manager GetMatch3TypeByType(Match3Engine.Match3Type match3Type)
    {
        var mngr = GetType.Find(x => x.Type == match3Type);
        var manager = mngr?.GetSO as IMatch3Manager;

        if (manager == null)
        {
            Debug.LogError("The current IMatch3Manager can't find right now");
            manager = GetType.Find(x => x.Type == Match3Engine.Match3Type.Default).GetSO as IMatch3Manager;
        }

        // Only the level-controller type is recorded here; the cached manager and
        // CurrentMatch3Type stay unchanged.
        CurrentTypeByLevelController = Match3Engine.LevelLoadController.Match3Type;

        return manager;
    }

    public Match3Engine.Match3Type GetMatch3Type()
    {
        return CurrentMatch3Type;
    }
}


[System.Serializable]
internal class GetType
{
    public Match3Engine.Match3Type Type;
    [Validate(typeof(IMatch3Manager))]
    public ScriptableObject GetSO;
}

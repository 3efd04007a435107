/*
 * Returns the saved match-3 A/B group, first overwriting it with the server's first current group,
 * or null when the server's list is empty.
 */
using Assets.Scripts.Core;
using JetBrains.Annotations;

public class AbController : IAbController
{
    /// <summary>
    /// Match3 Ab Test
    /// </summary>
    public string GetMatch3AbGroup()
    {
        var ab = GameServer.Instance.GetCurrentABGroups();

        // A null list from the server leaves the previously saved group in place.
        if (ab != null)
            MonoSingleton<StorageController>.Instance.SavesData.Match3Block.AbGroup = ab.Length > 0? ab[0] : null;

        return MonoSingleton<StorageController>.Instance.SavesData.Match3Block.AbGroup;
    }
}

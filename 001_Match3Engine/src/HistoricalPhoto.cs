/*
 * A photo made of fragments, each with an unlocked flag. A saved bit mask turns those flags on,
 * and the other methods query or pick from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class HistoricalPhoto
{
    public string Id { get; set; }
    public List<PhotoFragment> fragments = new List<PhotoFragment>();

    public IEnumerable<PhotoFragment> GetUnlockedFragments()
    {
        return fragments.Where(x => x.Unlocked);
    }

    public bool IsAllFragmentsUnlocked()
    {
        return fragments.All(x => x.Unlocked);
    }

    public bool IsAllFragmentsLocked()
    {
        return fragments.All(x => !x.Unlocked);
    }

    /// <summary>
    /// Picks uniformly among locked fragments only, so at least one fragment must still be locked.
    /// </summary>
    public PhotoFragment GetRandomPhotoFragment()
    {
        var lockedFragments = fragments.Where(x => !x.Unlocked).ToArray();
        return lockedFragments[Random.Range(0, lockedFragments.Length)];
    }

    public void ApplyProgress(long frags)
    {
        for (var i = 0; i < fragments.Count; i++)
        {
            var fragment = fragments[i];
            // Fragment Id 1 maps to bit 0 and Id 3 to bit 2; matching bits set Unlocked, but flags
            // are never cleared.
            var value = (1L << (fragment.Id - 1));
            if ((frags & value) == value)
                fragment.Unlocked = true;
        }
    }
}

/*
 * One set of a level's difficulty settings, applied when it can be used.
 */
using System;

namespace Match3Engine.DCS
{
    [Serializable]
    public abstract class BaseLevelDCSet
    {
        public bool enabled = true;

        public virtual bool CanUse()
        {
            return enabled;
        }
    }
}

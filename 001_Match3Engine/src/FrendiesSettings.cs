/*
 * Asset holding an editable list of pairs, each pairing a friendCount with a frendiesReward
 * amount.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "FrendiesSettings", menuName = "Scriptable Objects/FrendiesSettings")]
public class FrendiesSettings : ScriptableObject
{
    #region Struct

    [System.Serializable]
    public struct FrendiesSet
    {
        public int friendCount;
        public int frendiesReward;
    }

    #endregion

    public List<FrendiesSet> frendiesRewards = new List<FrendiesSet>();
}

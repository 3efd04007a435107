/*
 * The match-3 mechanics settings of an event's asset bundle, by bundle name and asset name.
 */
using System;

[Serializable]
public class AssetBundleMechanicsSettings : AssetBundleObject<MechanicsSettings> { }

/*
 * Serializable AssetBundleObject bound to BaseDialog, so Unity can serialize references to dialog
 * assets.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleBaseDialog : AssetBundleObject<BaseDialog> { }

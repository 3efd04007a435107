/*
 * Per-preset reskin: the GameObject and text used for that preset.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public struct RewardItemReskinPreset
{
    public RewardItemPreset preset;
    public GameObject go;
    public TextMeshProUGUI text;
}

/*
 * Shows a hint explaining how a chest is unlocked: it fills in a chest text, two localized texts,
 * the prize sprite and the chest art. The chest art is looked up by chest type in a dictionary
 * that OnOpen builds from the serialized list. The context-menu setters use that same dictionary,
 * so OnOpen must have run before any of them is called.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Types;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnlockConditionHintDialog : BaseDialog
{
    /// <summary>
    /// One serialized entry per chest type, pairing the chest sprite with its stand sprite.
    /// </summary>
    [System.Serializable]
    private struct ChestHintArtReferences
    {
        public ChestType ChestType;
        public Sprite chest;
        public Sprite stand;
    }

    [SerializeField]
    List<ChestHintArtReferences> chestArtArr;

    [SerializeField]
    private TextMeshProUGUI _tournamentsText;
    [SerializeField]
    private TextMeshProUGUI _chestText;
    [SerializeField]
    private TextMeshProUGUI _prizeText;
    [SerializeField]
    private Image _chestImage;
    [SerializeField]
    private Image _chestStageImage;
    [SerializeField]
    private Image _prizeImage;

    Dictionary<ChestType, ChestHintArtReferences> _chestHintArtDict;

    protected override void OnOpen(params object[] param)
    {
        InitChestArtDict();

        // Parameters are read by position: chest text, prize sprite, chest type. If any are
        // passed, all three must be present and of these types, or the casts and indexing throw.
        // With no parameters, nothing is filled in.
        if (param.Length > 0)
        {
            string chestText = (string)param[0];
            Sprite prizeSprite = (Sprite)param[1];
            ChestType chestType = (ChestType)param[2];
            OpenWindow(chestText, prizeSprite, chestType);
        }

    }

    void InitChestArtDict()
    {
        // Built fresh on each open. A chest type listed twice makes Add throw.
        _chestHintArtDict = new Dictionary<ChestType, ChestHintArtReferences>();

        foreach (var chestArt in chestArtArr)
        {
            _chestHintArtDict.Add(chestArt.ChestType, chestArt);
        }
    }

    public void OpenWindow(string chestText, Sprite prizeSprite, ChestType chestType)
    {
        _chestText.text = chestText;

        // Both texts are looked up in the "Collections" group and do not depend on the arguments.
        string keyTournaments = "ChestCondition.TournamentPart";
        _tournamentsText.text = Language.Get(keyTournaments, "Collections");

        string keyPrize = "ChestCondition.PrizeKey";
        _prizeText.text = Language.Get(keyPrize, "Collections");

        SetChestArt(chestType);
        _prizeImage.sprite = prizeSprite;
    }

    [ContextMenu("SetBronzeArt")]
    public void SetBronzeArt()
    {
        SetChestArt(ChestType.Bronze);
    }

    [ContextMenu("SetSilverArt")]
    public void SetSilverArt()
    {
        SetChestArt(ChestType.Silver);
    }

    [ContextMenu("SetGoldenArt")]
    public void SetGoldenArt()
    {
        SetChestArt(ChestType.Gold);
    }

    void SetChestArt(ChestType chestType)
    {
        // The indexer throws if the list has no entry for this chest type.
        ChestHintArtReferences chestArtReferences = _chestHintArtDict[chestType];
        _chestImage.sprite = chestArtReferences.chest;
        _chestStageImage.sprite = chestArtReferences.stand;
    }
}

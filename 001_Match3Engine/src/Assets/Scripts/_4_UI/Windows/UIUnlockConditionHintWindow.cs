/*
 * Hint window explaining how a chest unlocks. It shows chest text and a prize sprite supplied by
 * the caller, localized tournament and prize labels, and chest and stand art for the given
 * ChestType. The art comes from a serialized list that CreateWindow turns into a dictionary, so
 * any art lookup needs CreateWindow to have run first.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Types;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts._4_UI.Windows
{
    internal class UIUnlockConditionHintWindow : UIBaseWindow
    {
        [SerializeField] private List<ChestHintArtReferences> chestArtArr;

        [SerializeField] private TextMeshProUGUI _tournamentsText;

        [SerializeField] private TextMeshProUGUI _chestText;
        [SerializeField] private TextMeshProUGUI _prizeText;

        [SerializeField] private Image _chestImage;
        [SerializeField] private Image _chestStageImage;

        [SerializeField] private Image _prizeImage;

        [Serializable]
        private struct ChestHintArtReferences
        {
            public ChestType ChestType;
            public Sprite chest;
            public Sprite stand;
        }

        /// <summary>
        /// Built from chestArtArr. A ChestType listed twice makes Dictionary.Add throw, and a type
        /// not listed makes SetChestArt throw KeyNotFoundException.
        /// </summary>
        private Dictionary<ChestType, ChestHintArtReferences> _chestHintArtDict;

        protected override void CreateWindow()
        {
            base.CreateWindow();

            InitChestArtDict();
        }

        private void InitChestArtDict()
        {
            _chestHintArtDict = new Dictionary<ChestType, ChestHintArtReferences>();
            foreach (var chestHintArt in chestArtArr)
            {
                _chestHintArtDict.Add(chestHintArt.ChestType, chestHintArt);
            }
        }

        public void OpenWindow(string chestText, Sprite prizeSprite, ChestType chestType)
        {
            base.OpenWindow();

            _chestText.text = chestText;

            const string tournamentTextKey = "ChestCondition.TournamentPart";
            // Both labels use fixed localization keys with the "Collections" argument, so only the
            // chest text and the prize sprite vary per call.
            _tournamentsText.text = Language.Get(tournamentTextKey, "Collections");

            const string prizeTextKey = "ChestCondition.PrizeKey";
            _prizeText.text = Language.Get(prizeTextKey, "Collections");

            SetChestArt(chestType);

            _prizeImage.sprite = prizeSprite;
        }

        /// <summary>
        /// Editor context-menu entries for previewing each chest's art; they rely on the dictionary
        /// built in CreateWindow.
        /// </summary>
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

        private void SetChestArt(ChestType chestType)
        {
            var chestHintArt = _chestHintArtDict[chestType];
            // The chest and stand sprites always come from the same entry, so they switch
            // together.
            _chestImage.sprite = chestHintArt.chest;
            _chestStageImage.sprite = chestHintArt.stand;
        }
    }
}

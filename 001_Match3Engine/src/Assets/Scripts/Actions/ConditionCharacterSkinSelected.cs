/*
 * A condition comparing a character's active skin with a configured skin name. Its three fields
 * are serialized by Unity, and it has no ReadXml override of its own.
 */
using System;
using CharacterSystem;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.Scripts.Actions
{
    public class ConditionCharacterSkinSelected : ScConditionBase
    {
        [SerializeField] private string _characterName;
        
        [SerializeField] private string _skinName;
        
        [SerializeField] private bool _isSelected;

        public override void Update()
        {
            // Starts false so that a missing controller or character leaves the condition unmet.
            _state = false;

            var charactersController = MonoSingleton<GameController>.Instance.Characters;

            if (charactersController == null)
                return;

            var character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(_characterName);

            if (character == null)
                return;

            // _isSelected sets the polarity: true means the condition holds when this skin is
            // active, false means it holds when another skin is. _skinName must be non-null.
            _state = _isSelected == _skinName.Equals(character.GetActiveSkinName());
        }
    }
}

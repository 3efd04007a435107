/*
 * Character whose Awake runs the base setup, then fetches MainCharacterAI and copies its own
 * characterName into it; building clicks do nothing.
 */
using Assets.Scripts.Core.Types;
using UnityEngine;

namespace CharacterSystem {
    public class AlicePerson : BaseCharacter
    {
        
        protected override void Awake()
        {
        base.Awake();
            CharacterAI = GetComponent<MainCharacterAI>();
            CharacterAI.characterName = characterName;
        }
        
    public override void OnBuildingClick(EatState state)
    {
        
    }

    void Start()
    {
        
    }
}
}

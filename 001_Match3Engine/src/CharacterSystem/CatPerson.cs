/*
 * Character that runs the base Awake, then fetches MainCharacterAI and, if one is present, copies
 * its characterName into it; building clicks are ignored.
 */
using Assets.Scripts.Core.Types;
using UnityEngine;

namespace CharacterSystem {
    public class CatPerson : BaseCharacter
    {
        private GameController _gameController;
        protected override void Awake()
        {
        base.Awake();
            CharacterAI = GetComponent<MainCharacterAI>();
            if (CharacterAI != null)
            {
                CharacterAI.characterName = characterName;
            }
        }
        
    public override void OnBuildingClick(EatState state)
    {
    }

    void Start()
    {
        
    }
}
}

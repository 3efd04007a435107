/*
 * Quest action that switches the named character's CharacterAI on or off, passing enableInSave
 * along with enable. It completes inside Start. A missing character or AI is logged only in debug
 * mode, and the action finishes either way. ForceFinish applies the same setting.
 */
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class IdleEnableAction : ScActionBase
    {
        public bool enable;
        public bool enableInSave;
        public string Character = "Alice";

        public override void Start()
        {
            base.Start();
            EnableIdle();
        }

        private void EnableIdle()
        {
            var character = GameController.Instance.Characters.GetCharacterByName(Character);
            if (character != null && character.CharacterAI != null)
            {
                character.CharacterAI.Enable(enable, enableInSave);
                Finish();
            }
            else if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.LogErrorFormat("ActionIdleEnable: character or MainCharacterAI script is null. {0}", Character);
            
            Finish();
        }

        public override void ForceFinish()
        {
            base.ForceFinish();
            EnableIdle();
        }
    }
}

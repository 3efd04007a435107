/*
 * Scripted action that adds and removes named action stages on a character's AI, then finishes at
 * once. It marks itself as not waited on. A missing character ends the action with no changes.
 * Stages are added before any are removed.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Actions
{
    public class IdleAnimationsAction : ScActionBase
    {
        public string Character;
        public List<string> ToAdd = new List<string>();
        public List<string> ToRemove = new List<string>();

        public override void Start()
        {
            base.Start();
            DoNotWaitForFinish = true;

            var character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(Character);
            if (character == null)
            {
                Finish();
                return;
            }
            var mcA = character.CharacterAI;
            foreach (var stage in ToAdd)
                mcA.AddActionStage(stage, false, ActionPriorityWeight.Default);

            foreach (var stage in ToRemove)
                mcA.RemoveActionsStage(stage);

            Finish();
        }

        public override void Finish()
        {
            base.Finish();
        }

        /// <summary>
        /// A forced finish still applies the stage changes: Start runs again after the base finish
        /// and ends with its own Finish call.
        /// </summary>
        public override void ForceFinish()
        {
            base.ForceFinish();
            Start();
        }
    }
}

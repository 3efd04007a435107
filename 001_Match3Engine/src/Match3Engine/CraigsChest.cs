/*
 * A board chip that takes four hits from nearby matches, explosions or the hammer, then releases
 * four spawned items and destroys itself. Attack takes every hit, and its _proccessing flag blocks
 * overlapping ones. Ordinary hits play a damage animation and swap the art. The final hit raises
 * the session's Waiting and Animate counters and starts the spawn inherited from SpawnBox.
 * OnSpawnComplete collects items that could not be placed and lowers those counters, either
 * directly or at the end of DestroyRoutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine
{
    public class CraigsChest : SpawnBox
    {
        public int HP { get; private set; }

        private const int MAX_HP = 4;

        private const int SPAWN_ITEM_COUNT = 4;

        private bool _proccessing;

        /// <summary>
        /// Grows with every spawned item and is not reset by Initialize, so each item gets a
        /// different art index.
        /// </summary>
        private int _spawnCounter = 0;

        public void Initialize()
        {
            // Clears the busy flag and restores HP to 4, so hits are accepted again.
            this._proccessing = false;
            this.HP = MAX_HP;
        }

        public override bool OnMatchNear(int nearId)
        {
            return this.Attack();
        }

        public override bool OnExplode()
        {
            return this.Attack();
        }

        public bool Attack()
        {
            bool result;
            if (!this._proccessing)
            {
                // Sets the flag to true; AttackRoutine flips it back after 0.1 seconds, while the
                // final hit leaves it true so every later hit returns false.
                this._proccessing = !this._proccessing;
                MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.MatchClipName);
                // Pre-decrement: starting from 4, the first three hits leave 3, 2 and 1 and take
                // the damage branch; the fourth reaches 0 and spawns.
                if (0 < --this.HP)
                {
                    base.StartCoroutine(this.AttackRoutine());
                }
                else
                {
                    // This +1 is matched by a -1 in OnSpawnComplete or in DestroyRoutine; without
                    // that pairing the session counters would stay raised.
                    MonoSingleton<SessionAssistant>.Instance.Waiting(1);
                    MonoSingleton<SessionAssistant>.Instance.Animate(1);
                    base.StartCoroutine(this.SpawnRoutine(SPAWN_ITEM_COUNT, true));
                }
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private IEnumerator AttackRoutine()
        {
            this.StopAnimation();
            this.PlayAnimation("Damage", false);
            yield return new WaitForSeconds(0.1f);
            this._proccessing = !this._proccessing;
            // Picks art by hits taken: after the first hit HP is 3, so render set 1 is shown.
            this.artRootComponent.SwitchRenders(MAX_HP - this.HP);
            yield break;
        }

        protected override bool AllowedChipPredicate(Slot slot)
        {
            // Adds to the base rule that slots carrying a Collector substrate cannot receive a
            // spawned item.
            return base.AllowedChipPredicate(slot) && slot.GetSubstrate<Collector>() == null;
        }

        protected override Chip GetSpawnChip()
        {
            CraigsChestItem chipType = MonoSingleton<FieldAssistant>.Instance.GetNewElement<CraigsChestItem>("CraigsChestItem");
            // Post-increment hands 0 to the first item, 1 to the next, and so on.
            chipType.InitializeArt(this._spawnCounter++);
            return chipType;
        }

        protected override void OnSpawnComplete(int spawnedCount, int missingCount, bool destroyChip)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.CrushClipName);
            // Items the spawn could not place are created at the chest position and collected
            // straight away, so they still count as collected.
            if (missingCount > 0)
            {
                for (int i = 0; i < missingCount; i++)
                {
                    CraigsChestItem item = MonoSingleton<FieldAssistant>.Instance.GetNewElement<CraigsChestItem>("CraigsChestItem");
                    item.transform.position = this._tr.position;
                    item.CollectItem();
                }
            }
            // When destroying, the counters are lowered at the end of DestroyRoutine instead,
            // after the animation.
            if (destroyChip)
            {
                base.StartCoroutine(this.DestroyRoutine());
                return;
            }
            MonoSingleton<SessionAssistant>.Instance.Waiting(-1);
            MonoSingleton<SessionAssistant>.Instance.Animate(-1);
        }

        private IEnumerator DestroyRoutine()
        {
            float destroyAnimTime = base.GetAnimationLength("Destroy");
            base.MechSet.PlayEffect<EffectBase>("CrushEffect", base.transform.position);
            // A zero length skips both the animation and the wait, so the chip is destroyed at
            // once.
            if (destroyAnimTime > 0f)
            {
                base.PlayAnimation("Destroy", false);
                yield return new WaitForSeconds(destroyAnimTime);
            }
            MonoSingleton<SessionAssistant>.Instance.Waiting(-1);
            MonoSingleton<SessionAssistant>.Instance.Animate(-1);
            base.DestroyChip();
            yield break;
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        public override Vector3 GetElementCenter()
        {
            return this.parentSlot.transform.position + new Vector3(0.855f, 0.855f, 0f) * 0.5f;
        }

        public override void OnHammerClick(HammerHandlerVisitor visitor)
        {
            // The hammer callback deals one hit through OnExplode and returns true even when
            // Attack rejects the hit.
            visitor.ApplyHammer(this, new Func<bool>(() => { OnExplode(); return true; }));
        }

        public override bool OnDefaultClick(Slot selected)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.ClickClipName);
            this.StopAnimation();
            this.PlayAnimation(this._tapAnimClipName, false);
            return false;
        }

        public override void OnRemoved(Match3Engine.Core.Element fromElement)
        {
            Slot slot = fromElement as Slot;
            // Drops the links to the Top, TopRight and Right neighbour slots before the base
            // removal.
            slot[Side.Top].UnLinkChip(this);
            slot[Side.TopRight].UnLinkChip(this);
            slot[Side.Right].UnLinkChip(this);
            base.OnRemoved(fromElement);
        }

        public override string MechSetName
        {
            get
            {
                return "CraigsChest";
            }
        }
    }
}

/*
 * A board chip holding a tray of eight coffee items, emptied one item per hit. Explosions and
 * nearby matches both go to OnInteract, which plays a sound and a drops effect and reports one
 * collected item to the session logic. It then hides that item's renderer. The hit that empties
 * the tray plays a destroy animation and then removes the chip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using UnityEngine;
using Match3Engine.Core;

namespace Match3Engine
{
    public class CoffeeTray : Chip
    {
        public int coffeeItems;
        private const int TRAY_ITEMS_COUNT = 8;

        public CoffeeTray() : base()
        {
            
        }

        public void Initialize()
        {
            // The count is zero by field default, so OnInteract does nothing until this runs or
            // the field is set.
            this.coffeeItems = TRAY_ITEMS_COUNT;
        }

        public override bool OnExplode()
        {
            this.OnInteract();
            return true;
        }

        public override bool OnMatchNear(int nearId)
        {
            this.OnInteract();
            return true;
        }

        public override string MechSetName
        {
            get
            {
                return "CoffeeTray";
            }
        }

        public void OnInteract()
        {
            if (coffeeItems < 1) return;
            AudioAssistant.Instance.Shot(this.AudioFXData.MatchClipName);
            this.coffeeItems--;
            // i is the count after the decrement, so the index TRAY_ITEMS_COUNT - i runs from 1 on
            // the first hit (i = 7) to 8 on the last (i = 0), and renderer 0 is never hidden here.
            int i = this.coffeeItems;
            Renderer[] renders = this.artRootComponent.GetRenders();
            EffectBase effectBase = this.MechSet.GetEffect<EffectBase>("Drops");
            if (effectBase != null)
            {
                var eff = UnityEngine.Object.Instantiate<EffectBase>(effectBase).Spawn(this._tr, renders[TRAY_ITEMS_COUNT - i].transform.position);
                eff.transform.localPosition += effectBase.transform.localPosition;
            }
            CollectItemData data = new CollectItemData()
            {
                id = 0x41,
                mechSettingsName = this.MechSetName,
                bornPos = renders[TRAY_ITEMS_COUNT - i].transform.position,
                item = this.transform
            };
            SessionAssistant.logic.Collect(data);
            renders[TRAY_ITEMS_COUNT - i].gameObject.SetActive(false);
            // Only the hit that empties the tray starts destruction; the guard at the top of the
            // method makes later hits return early.
            if (i == 0)
            {
                StartCoroutine(DestroyRoutine());
            }
        }

        private IEnumerator DestroyRoutine()
        {
            float animTime = this.GetAnimationLength("CoffeeTrayDestroy");
            this.PlayAnimation("CoffeeTrayDestroy", false);
            MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.CrushClipName);
            yield return new WaitForSeconds(animTime);
            this.DestroyChip();
            yield break;
        }

        public override Vector3 GetElementCenter()
        {
            // Shifts the center by half of 0.855, which is 0.4275, on both x and y from the parent
            // slot's position.
            return parentSlot.transform.position + new Vector3(0.855f, 0.855f, 0f) * 0.5f;
        }

        public override void OnRemoved(Match3Engine.Core.Element fromElement)
        {
            Slot slot = fromElement as Slot;
            // The chip is linked to the Top, TopRight and Right neighbour slots, so each of those
            // links is dropped before the base removal runs.
            slot[Side.Top].UnLinkChip(this);
            slot[Side.TopRight].UnLinkChip(this);
            slot[Side.Right].UnLinkChip(this);
            base.OnRemoved(fromElement);
        }
    }
}

/*
 * A piece that stands in a slot (parentSlot) and falls, swaps and matches. Its Id is its colour:
 * three or more chips of one Id in a row or column match. A matched, exploded or cleared chip is
 * destroyed: it leaves its slot and the field's list of chips. The flags tell what it is doing
 * (falling, matching, destroing, collapseToPowerup); tags name its kind for the events' tasks.
 */
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public class Chip : ElementNode
    {
        public Slot parentSlot;

        public bool falling;
        public bool matching;
        public bool destroing;
        public bool collapseToPowerup;

        [SerializeField] private List<string> _tags = new List<string>();

        public ArtRootVerticalGroup artRootComponent;

        protected Transform _tr;

        public int id
        {
            get { return Id; }
            set { Id = value; }
        }

        public int collectId
        {
            get { return _collectId; }
            set { _collectId = value; }
        }

        /// <summary>
        /// Whether matches leave this chip out, by its own flag: an ability over it (ice, a lock, a
        /// butterfly) takes its match lock from here.
        /// </summary>
        public bool LockMatching
        {
            get { return _lockMatch; }
        }

        public override string MechSetName
        {
            get { return "Chip"; }
        }

        public override Element Parent
        {
            get { return base.Parent; }
            set
            {
                base.Parent = value;
                parentSlot = value as Slot;
            }
        }

        protected virtual void Awake()
        {
            InitChip();
        }

        /// <summary>
        /// Readies the chip and enters it in the field's list of chips.
        /// </summary>
        protected void InitChip()
        {
            _tr = transform;
            if (FieldAssistant.HasInstance && !FieldAssistant.Instance.allChips.Contains(this))
            {
                FieldAssistant.Instance.allChips.Add(this);
            }
        }

        public bool ContainsTag(string tag)
        {
            return _tags.Contains(tag);
        }

        public Ability GetFirstAbility()
        {
            return GetChild<Ability>(true);
        }

        public override bool OnMatch()
        {
            if (destroing)
            {
                return false;
            }
            matching = true;
            DestroyChip();
            return true;
        }

        public override bool OnExplode()
        {
            return OnMatch();
        }

        public override bool OnClear()
        {
            if (destroing)
            {
                return false;
            }
            DestroyChip();
            return true;
        }

        /// <summary>
        /// A tap on the chip: true hands it on to its slot's selection.
        /// </summary>
        public virtual bool OnDefaultClick(Slot selected)
        {
            return true;
        }

        /// <summary>
        /// Whether a swap towards swapSide may go ahead.
        /// </summary>
        public virtual bool OnSwapBoosterSwap(Side swapSide)
        {
            return parentSlot != null && !LockSwap;
        }

        /// <summary>
        /// A hammer's tap: the chip is blown up.
        /// </summary>
        public virtual void OnHammerClick(HammerHandlerVisitor visitor)
        {
            visitor.ApplyHammer(this, OnExplode);
        }

        public override void OnPressDown(IHandlerVisitor visitor)
        {
            visitor.OnPressDown(this);
        }

        public override void OnPressUp(IHandlerVisitor visitor)
        {
            visitor.OnPressUp(this);
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        public override void OnSwap(IHandlerVisitor visitor, Side swapSide)
        {
            visitor.OnSwap(this, swapSide);
        }

        /// <summary>
        /// Takes the chip off the board: it leaves its slot and the field's list of chips (a chip
        /// about to be replaced by another piece in its slot).
        /// </summary>
        public void HideChip()
        {
            gameObject.SetActive(false);
            destroing = true;
            if (FieldAssistant.HasInstance)
            {
                FieldAssistant.Instance.allChips.Remove(this);
            }
            ParentRemove();
            Destroy(gameObject);
        }

        /// <summary>
        /// Takes the chip off the board for good.
        /// </summary>
        protected virtual void DestroyChip()
        {
            destroing = true;
            if (FieldAssistant.HasInstance)
            {
                FieldAssistant.Instance.allChips.Remove(this);
            }
            ParentRemove();
            Destroy(gameObject);
        }
    }
}

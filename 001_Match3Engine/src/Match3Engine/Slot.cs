/*
 * A cell of the board at (x, y): it holds its substrates and at most one chip, knows its neighbours
 * on each side through the field, and the side its chips fall towards (gravitySide, the bottom by
 * default). Top is y + 1 and Right is x + 1. A locked slot takes no swap or match; waitChip is set
 * while a chip is on its way into it.
 */
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public class Slot : ElementNode, IGameInputHandler
    {
        public int x;
        public int y;

        public Side gravitySide = Side.Bottom;

        public bool locked;
        public bool waitChip;
        public bool lockDoubleTap;

        [SerializeField] private GameObject _selection;

        private Chip _linkedChip;

        public override int X
        {
            get { return x; }
        }

        public override int Y
        {
            get { return y; }
        }

        public override string MechSetName
        {
            get { return "Slot"; }
        }

        /// <summary>
        /// The neighbouring slot on that side, or null at the edge of the board and at holes.
        /// </summary>
        public Slot this[Side side]
        {
            get
            {
                if (side == Side.Null || !FieldAssistant.HasInstance)
                {
                    return null;
                }
                return FieldAssistant.Instance.GetSlot(x + Utils.SideOffsetX(side), y + Utils.SideOffsetY(side));
            }
        }

        public Slot topSlot
        {
            get { return this[Utils.MirrorSide(gravitySide)]; }
        }

        public Slot bottomSlot
        {
            get { return this[gravitySide]; }
        }

        public Slot leftSlot
        {
            get { return this[Utils.RotateSide(gravitySide, 1)]; }
        }

        public Slot rightSlot
        {
            get { return this[Utils.RotateSide(gravitySide, -1)]; }
        }

        public Slot bottomLeftSlot
        {
            get { return this[Utils.DiagonalSide(gravitySide, Utils.RotateSide(gravitySide, 1))]; }
        }

        public Slot bottomRightSlot
        {
            get { return this[Utils.DiagonalSide(gravitySide, Utils.RotateSide(gravitySide, -1))]; }
        }

        public Chip GetChip()
        {
            return GetChild<Chip>();
        }

        public T GetChip<T>() where T : Chip
        {
            return GetChild<T>();
        }

        public Substrate GetSubstrate()
        {
            return GetChild<Substrate>();
        }

        public T GetSubstrate<T>() where T : Substrate
        {
            return GetChild<T>();
        }

        public T GetAbility<T>() where T : Ability
        {
            return GetChild<T>(true);
        }

        /// <summary>
        /// The topmost ability in the slot, over its chip or on the slot itself.
        /// </summary>
        public Ability GetFirstAbility()
        {
            return GetChild<Ability>(true);
        }

        /// <summary>
        /// An ability laid on the slot itself (not over its chip); last takes the topmost.
        /// </summary>
        public Ability GetFirstSlotAbility(bool last = false)
        {
            Ability found = null;
            foreach (Element child in GetChilds())
            {
                Ability ability = child as Ability;
                if (ability != null)
                {
                    if (!last)
                    {
                        return ability;
                    }
                    found = ability;
                }
            }
            return found;
        }

        /// <summary>
        /// A big chip standing in a neighbouring slot covers this one too: the slot is locked.
        /// </summary>
        public void LinkChip(Chip chip)
        {
            _linkedChip = chip;
            locked = true;
        }

        /// <summary>
        /// The big chip that covered this slot has gone: the slot is free again.
        /// </summary>
        public void UnLinkChip(Chip chip)
        {
            if (_linkedChip == chip)
            {
                _linkedChip = null;
                locked = false;
            }
        }

        public void ShowSelection()
        {
            if (_selection != null)
            {
                _selection.SetActive(true);
            }
        }

        public void HideSelection()
        {
            if (_selection != null)
            {
                _selection.SetActive(false);
            }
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
            Chip chip = GetChip();
            if (chip != null)
            {
                chip.OnSwap(visitor, swapSide);
            }
        }

        public void HandleDown(IHandlerVisitor visitor)
        {
            Element top = GetChild(true);
            if (top != null) top.OnPressDown(visitor); else OnPressDown(visitor);
        }

        public void HandleUp(IHandlerVisitor visitor)
        {
            Element top = GetChild(true);
            if (top != null) top.OnPressUp(visitor); else OnPressUp(visitor);
        }

        public void HandleClick(IHandlerVisitor visitor)
        {
            Element top = GetChild(true);
            Element over = top != null ? top.GetChild(true) : null;
            if (over != null) over.OnClick(visitor);
            else if (top != null) top.OnClick(visitor);
            else OnClick(visitor);
        }

        public void HandleSwap(IHandlerVisitor visitor, Side side)
        {
            OnSwap(visitor, side);
        }

        public void HandleMove(IHandlerVisitor visitor, Vector3 position, Side side)
        {
            OnMove(visitor, position, side);
        }

        public int GetX()
        {
            return x;
        }

        public int GetY()
        {
            return y;
        }

        /// <summary>
        /// A blast on the slot takes a level of its grass, if it has any.
        /// </summary>
        public void TryDestroyGrass()
        {
            Grass grass = GetSubstrate<Grass>();
            if (grass != null)
            {
                grass.OnExplode();
            }
        }

        /// <summary>
        /// The slot's place on the board (x, y).
        /// </summary>
        public Vector2 GetPosition()
        {
            return new Vector2(x, y);
        }
    }
}

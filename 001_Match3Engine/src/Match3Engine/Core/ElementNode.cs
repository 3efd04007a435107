/*
 * The tree that board elements form: a slot holds its substrates and its chip, a chip holds the
 * abilities laid over it (ice, locks). Each node keeps its children in order, bottom first; an
 * inserted element is parented to the node's transform, sits at its position and hears OnInsert
 * with the node it went into (a digger draws its borders); a removed element hears OnRemoved with
 * the node it left (a big chip frees the slots it covered). GetChild<T> looks through the whole
 * subtree, depth first, and returns the first or, with last, the last element of that type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.Core
{
    public abstract class ElementNode : Element
    {
        private readonly List<Element> _childs = new List<Element>();
        private Element _parent;

        public override Element Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public override Element GetChild(bool last = false)
        {
            if (_childs.Count == 0)
            {
                return null;
            }
            return last ? _childs[_childs.Count - 1] : _childs[0];
        }

        public override List<Element> GetChilds()
        {
            return new List<Element>(_childs);
        }

        public override T GetChild<T>(bool last = false)
        {
            T found = null;
            foreach (Element child in _childs)
            {
                if (child == null)
                {
                    continue;
                }
                T inChild = child as T;
                if (inChild == null)
                {
                    inChild = child.GetChild<T>(last);
                }
                else if (last)
                {
                    T deeper = child.GetChild<T>(true);
                    if (deeper != null)
                    {
                        inChild = deeper;
                    }
                }
                if (inChild != null)
                {
                    if (!last)
                    {
                        return inChild;
                    }
                    found = inChild;
                }
            }
            return found;
        }

        public override void Remove(Element element)
        {
            if (element == null || !_childs.Remove(element))
            {
                return;
            }
            if (element.Parent == this)
            {
                element.Parent = null;
            }
            element.OnRemoved(this);
        }

        public override void Insert(Element element, int index = 0)
        {
            if (element == null)
            {
                return;
            }
            if (element.Parent != null && element.Parent != this)
            {
                element.Parent.Remove(element);
            }
            _childs.Remove(element);
            index = Mathf.Clamp(index, 0, _childs.Count);
            _childs.Insert(index, element);
            element.Parent = this;
            element.transform.SetParent(transform, false);
            element.transform.position = transform.position;
            element.OnInsert(this);
        }

        /// <summary>
        /// Takes this element out of its parent's children.
        /// </summary>
        public void ParentRemove()
        {
            if (Parent != null)
            {
                Parent.Remove(this);
            }
        }

        public override bool OnMatch() { return false; }
        public override bool OnExplode() { return false; }
        public override bool OnMatchNear(int nearId) { return false; }
        public override bool OnClear() { return false; }
        public override void OnFocused() { }
        public override void OnUnfocused() { }
        public override void OnPressDown(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor) { }
        public override void OnPressUp(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor) { }
        public override void OnClick(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor) { }
        public override void OnSwap(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor, Side swapSide) { }
        public override void OnMove(global::Core.InputModule.GameHandlers.IHandlerVisitor visitor, Vector3 position, Side side) { }
        public override void OnHighlight(float duration, float delay = 0, float fadePower = 0.7f) { }
        public override void OnUnHighlight(float duration, float delay = 0) { }
        public override void OnUpdate(float dTime) { }

        public override int X
        {
            get { return Parent != null ? Parent.X : 0; }
        }

        public override int Y
        {
            get { return Parent != null ? Parent.Y : 0; }
        }
    }
}

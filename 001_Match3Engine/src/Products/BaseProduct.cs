/*
 * Base for one entry in a products pack: a serialized count, a runtime link to the owning pack,
 * and abstract hooks to apply the product, test whether it can be applied, and report an action id
 * together with an ad placement or a count.
 */
using System;
using UnityEngine;

namespace Products
{
    [Serializable]
    public abstract class BaseProduct
    {
        
        [SerializeField]
        protected int m_Count;
        
        protected BaseProductsPack m_ParentProductsPack;

        public int Count { get => m_Count; }
        public virtual BaseProductsPack ParentProductsPack
        {
            get
            {
                return m_ParentProductsPack;
            }
            set
            {
                m_ParentProductsPack = value;
            }
        }

        public abstract void Use();
        
        public abstract bool CanBeUsed();

        public abstract void Track(int productActionId);
        
        public abstract void Track(int productActionId, string adsPlacement);
        
        public abstract void Track(int productActionId, int count);
    }
}

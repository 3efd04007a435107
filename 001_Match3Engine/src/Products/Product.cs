/*
 * Product backed by a source asset: Use passes the stored count to the source's DoAction,
 * CanBeUsed asks the source, and the Track overloads do nothing.
 */
using System;
using Products;
using UnityEngine;

namespace  Products
{
    [Serializable]
    public class Product: BaseProduct
    {
        [SerializeField]
        protected ProductSourceExtended m_Source;

        public ProductSourceExtended Source { get => m_Source;}

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one, so this
        /// keeps one available.
        /// </summary>
        public Product()
        {
            
        }

        public Product(int count, ProductSourceExtended source)
        {
            m_Count = count;
            m_Source = source;
        }
        
        public override void Use()
        {
            m_Source.DoAction(m_Count);
        }

        public override bool CanBeUsed()
        {
            return m_Source.CanBeDone();
        }

        public override void Track(int productActionId)
        {
        }
        
        public override void Track(int productActionId, string adsPlacement)
        {
        }

        public override void Track(int productActionId, int coins)
        {
        }
    }
}

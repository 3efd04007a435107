/*
 * Typed pack of products kept as a serialized list of T. OnEnable gives each non-null product a
 * back-reference to this pack, and Use and both Track overloads forward the call to every product
 * in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Products
{
    public abstract class BaseGenericProductsPack<T>: BaseProductsPack where T: BaseProduct
    {
        [SerializeField]
        protected List<T> m_Products = new List<T>();

        public List<T> Products { get => m_Products; }

        protected virtual void OnEnable()
        {
            for (int i = 0; i < m_Products.Count; i++)
            {
                T product = m_Products[i];
                if (product != null)
                {
                    // BaseProduct's parent field is not serialized, so the link is restored here
                    // each time the asset is enabled.
                    product.ParentProductsPack = this;
                }
            }
        }
    
        public override void Use()
        {
            for (int i = 0; i < m_Products.Count; i++)
            {
                var product = m_Products[i];
                product.Use();
            }
        }
        
        public override void Track(int productActionId)
        {
            for (int i = 0; i < m_Products.Count; i++)
            {
                var product = m_Products[i];
                product.Track(productActionId);
            }
        }

        public override void Track(int productActionId, string adsPlacement)
        {
            for (int i = 0; i < m_Products.Count; i++)
            {
                var product = m_Products[i];
                product.Track(productActionId, adsPlacement);
            }
        }

        public override List<BaseProduct> GetBaseProducts()
        {
            // ConvertAll returns a new list, so adding or removing entries in the result leaves
            // m_Products unchanged.
            return Products.ConvertAll(x=>(BaseProduct)x);
        }
        
        public virtual Type GetProductType()
        {
            return typeof(T);
        }
    }
}

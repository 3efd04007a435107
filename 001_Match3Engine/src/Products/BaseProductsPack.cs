/*
 * Base asset for a pack of products, keyed by m_Key and tagged with a source id and a source type
 * id; its default product list is null and its Use and Track do nothing, leaving behaviour to
 * subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Products
{
    public class BaseProductsPack : ScriptableObject
    {
        [SerializeField]
        protected string m_Key;
        
        [SerializeField]
        protected string m_SourceId;
        
        [SerializeField]
        protected int m_SourceTypeId;


        public virtual string Key { get => m_Key; }
        /// <summary>
        /// The internal setters allow changes only from code in the same assembly.
        /// </summary>
        public virtual string SourceId { get=> m_SourceId; internal set => m_SourceId = value; }
        public virtual int SourceTypeId { get => m_SourceTypeId; internal set => m_SourceTypeId = value; }
        
        
        public virtual List<BaseProduct> GetBaseProducts()
        {
            return null;
        }

        public virtual void Use()
        {
        }
        
        public virtual void Track(int productActionId)
        {
        }
        
        public virtual void Track(int productActionId, string adsPlacement)
        {
        }

    }
}

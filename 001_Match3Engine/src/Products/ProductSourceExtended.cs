/*
 * Asset that carries out a product: subclasses implement DoAction for a given count and supply a
 * UI, while CanBeDone defaults to true and GetRewardType to RewardType.Undefined.
 */
using UnityEngine;

namespace Products
{
    public abstract class ProductSourceExtended : ScriptableObject
    {
        [SerializeField]
        protected string m_Id;

        [SerializeField]
        protected int m_ProductId;

        [SerializeField]
        protected string m_ProductName;

        public string Id { get => m_Id;}
        public int ProductId { get => m_ProductId;}
        public string ProductName { get => m_ProductName;}

        public abstract void DoAction(int count);
        
        public virtual bool CanBeDone()
        {
            return true;
        }
        
        public abstract UIBaseProduct GetUI();

        public virtual RewardType GetRewardType()
        {
            return RewardType.Undefined;
        }
    }
}

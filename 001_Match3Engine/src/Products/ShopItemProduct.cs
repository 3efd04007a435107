/*
 * A product tied to a shop item id, with its count and source set in the base fields.
 */
using UnityEngine;
using System;

namespace Products
{
	public class ShopItemProduct : Product
	{
		public string ShopItemId { get; set; }
		
		public ShopItemProduct(string shopItemId, Int32 count, ProductSourceExtended source) : base()
		{
			m_Count = count;
			m_Source = source;
			ShopItemId = shopItemId;
		}
		
		public Product Clone(Int32 count)
		{
			// MemberwiseClone copies fields shallowly, so the clone shares reference fields with
			// this product and only its count is replaced.
			var clone = this.MemberwiseClone() as ShopItemProduct;
			clone.m_Count = count;
			clone.ShopItemId = ShopItemId;
			return clone;
		}
	}
}

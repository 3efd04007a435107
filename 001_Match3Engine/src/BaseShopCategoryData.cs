/*
 * A shop category's settings asset: the lots that it sells, in their order.
 */
using UnityEngine;

public class BaseShopCategoryData<T> : ScriptableObject where T : ScriptableObject
{
	public T[] data;
}

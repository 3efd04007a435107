/*
 * Concrete pack of Product entries that can be created from the asset menu.
 */
using UnityEngine;

namespace Products
{
    [CreateAssetMenu( menuName = "Products/Packs/ProductsPack")]
    public class ProductsPack : BaseGenericProductsPack<Product>
    {
    }
}

/// <summary>
/// Fills itself with the products that IapController reports as available, but only on the first
/// UpdateContainer call; later calls do nothing. A positive capacity keeps only the first products,
/// e.g. capacity 3 out of 5 adds indices 0 to 2, while zero or less keeps all of them. Items are
/// keyed by product Key.
/// </summary>
public class UIProductsContainer : UIContainer<UIProductBase, IAPProduct>
{
    public int capacity;
    
    private bool _initialized;

    protected override string GetKey(IAPProduct origin)
    {
        return origin.Key;
    }

    public override void UpdateContainer()
    {
        if (!_initialized)
        {
            var products = IapController.Instance.GetAvaliableProducts();
            for (int i = 0; i < products.Count; i++)
            {
                if (capacity > 0 && i >= capacity)
                {
                    continue;
                }
                
                Add(products[i], false);
            }

            _initialized = true;
            base.UpdateContainer();
        }
        
    }
}

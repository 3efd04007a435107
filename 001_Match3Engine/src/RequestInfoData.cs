/*
 * Base for request entries that hold a product; subclasses define Remove.
 */
using Products;
using UnityEngine;

public abstract class RequestInfoData {
    public Product Product;

    public RequestInfoData(Product product) {
        Product = product;
    }

    public abstract void Remove();
}

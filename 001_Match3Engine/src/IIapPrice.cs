/*
 * A price backed by an in-app purchase product.
 */
using UnityEngine;

public interface IIapPrice 
{
    IIapProduct IapProduct { get; }
}

/*
 * A price given as an amount in one CrossCurrency.
 */
using UnityEngine;

public interface ICurrencyPrice
{
    CrossCurrency PriceCurrency { get; }
    int Price { get; }
}

/*
 * Kind of product movement: spend, transaction, received, rewarded, or none.
 */
using UnityEngine;

public enum ProductAction
{
    None,
    Spend,
    Transaction,
    Received,
    Rewarded
}

/*
 * Told of each newly processed purchase, with its source, deposit count and total money spent.
 */
using UnityEngine;

public interface IIapEventHandler : IEventHandler
{
	void OnNewPurchaseProcessed (IIapProduct product, SourceParameters sourceParams, int depositsCount, float totalMoneySpent);
}

/*
 * An item that can be consumed and told of transaction results.
 */
#pragma warning disable 0649

public interface IConsumable
{
	void Consume();

	void OnTransactionStatusChanged(TXN_RESULT result);
}

/// <summary>
/// Transaction outcomes, where NoResult is zero, so an unset value reads as NoResult.
/// </summary>
public enum TXN_RESULT {
    NoResult, 
    Completed, 
    Refused, 
    Canceled, 
    Pending, 
    Error, 
    Validated, 
    InternalError, 
    ProductUnavailableToPurchase, 
    ProductNotExist, 
    UninitializedStore, 
    Exception,
	OfferProductNotExist
}

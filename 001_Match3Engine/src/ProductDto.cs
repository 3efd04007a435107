/*
 * Server product record read with the extended save-item serializer. Its interface properties use
 * the key for both lookup and history, and the Android store id and Android price for the store
 * key and the USD price.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<ProductDto>))]
public class ProductDto : IIapProductData
{
    [ExtendedDataMember] public string key;
    [ExtendedDataMember] public string ios;
    [ExtendedDataMember] public string type;
    [ExtendedDataMember] public string android;
    [ExtendedDataMember("$ios")] public float iosPrice;
    [ExtendedDataMember("$android")] public float androidPrice;

    public string Key => key;
    public string HistoryKey => key;
    public float UsdPrice => androidPrice;
    public string MobileStoreKey => android;
    public string ProductType => type;

    public RewardsList CreateRewardsList()
    {
        return null;
    }

    public bool DontOverrideLastDepositHistory => false;
}

/*
 * Serializable pairing of a level number with an asset bundle sprite.
 */
namespace DogsHotel
{
    [System.Serializable]
    public struct DogHotelShopElementData
    {
        public int level;
        public AssetBundleSprite sprite;
    }
}

/*
 * Maps an overlay view name to the path of its prefab under Resources.
 */
namespace BackOfficeSDK
{
    internal interface IResourceMapper
    {
        string GetResourcePath(string key);
    }
}

/*
 * Loader that loads all of its text assets in one call.
 */
using UnityEngine;

public interface ITextAssetLoader
{
    void LoadAllTextAsset();
}

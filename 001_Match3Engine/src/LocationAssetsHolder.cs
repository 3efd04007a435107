/*
 * Scene-wide registry of location parts, each mapping a bundle name to sprite paths and the
 * renderers that show them. The static Instance is set in Awake and cleared in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationAssetsHolder : MonoBehaviour
{
    public static LocationAssetsHolder Instance;

    public List<LocationPart> locationParts = new List<LocationPart>();

    [SerializeField]
    private bool _spritesLoaded;

    public bool IsSpritesLoaded
    {
        get
        {
            return _spritesLoaded;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public LocationPart GetPart(string bundleName)
    {
        // LocationPart is a struct, so when no part matches, Find returns a default value with
        // null fields.
        return locationParts.Find(x => x.bundleName == bundleName);
    }

    [System.Serializable]
    public struct LocationPart
    {
        public string bundleName;

        public List<LocationSprites> sprites;
    }

    [System.Serializable]
    public struct LocationSprites
    {
        public string spritePath;

        public List<SpriteRenderer> spriteRenderers;
    }
}

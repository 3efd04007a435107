/*
 * Abstract base for components that fill a UI element from asset data. Subclasses report their
 * AssetType and whether they need loading, and they implement LoadObject and Clear. Context-menu
 * entries let the editor run load, clear and migration by hand.
 */
using UnityEngine;

public abstract class BaseAssetReference : MonoBehaviour
{
    public enum AssetType
    {
        None = -1,
        Sprite = 0,
        TextMesh = 1,
        Button = 2,
        Primitive = 3,
        Group = 4,
        SkeletonGraph = 5,
    }

    [ContextMenu("LoadObject")]
    public void LoadObjectContextMenu()
    {
        LoadObject();
    }
    [ContextMenu("Clear")]
    public void ClearContextMenu()
    {
        Clear();
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It clears, loads once
    /// and clears again, which leaves the element empty.
    /// </summary>
    public void Reset()
    {
        Clear();
        LoadObject();
        Clear();
    }

    public abstract bool NeedLoad();
    public abstract void LoadObject();
    public abstract void Clear();

    public abstract AssetType GetAssetType();

    public virtual void Migration()
    { 
    }

    [ContextMenu("Migration")]
    public void MigrationContextMenu()
    { 
        Migration();
    }
}

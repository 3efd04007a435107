/*
 * Loads or clears a window's asset references as one group. A flag makes repeated LoadAssets calls
 * do nothing until Clear runs. FillData rebuilds the list from child references.
 */
using UnityEngine;
using System.Linq;

public class UIAssetReferences : MonoBehaviour
{
    public BaseAssetReference[] references;

    private bool m_loaded = false;

    public virtual void LoadAssets()
    {
        if (!m_loaded)
        {
            m_loaded = true;
            for (int i = 0; i < references.Length; ++i)
            {
                references[i].LoadObject();
            }
        }
    }

    public virtual void Clear()
    {
        m_loaded = false;
        for (int i = 0; i < references.Length; ++i)
        {
            references[i].Clear();
        }
    }

    public void FillData()
    {
        // Inactive children are included, and references whose NeedLoad is false, such as
        // UINoneAssetReference, are dropped.
        references = this.GetComponentsInChildren<BaseAssetReference>(true).Where(x => x.NeedLoad() == true).ToArray();
    }

    /// <summary>
    /// Editor Reset hook that rebuilds the list and, if the same object has a UIBaseWindow,
    /// registers this set on it.
    /// </summary>
    public void Reset()
    {
        FillData(); 
        var component = this.GetComponent<UIBaseWindow>();
        if (component)
        {
            component.assetReferences = this;
        }
    }
}

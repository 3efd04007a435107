/*
 * Holds serialized, read-only settings for an event window: its id, the root path it attaches
 * under, sibling-order flags, auto load/open/close flags, an active flag and its list of bundle
 * window objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class UIEventWindowInfo
{
    [SerializeField]
    protected string m_WindowId;
    [SerializeField, Tooltip("Use only fullpath like winodw/images/book")]
    protected string m_RootId;
    [SerializeField]
    private bool m_IsSetAsFirstSibling;
    [SerializeField]
    private bool m_IsSetAsLastSibling;
    [SerializeField]
    private bool _autoLoad;
    [SerializeField]
    protected bool m_AutoOpen;
    [SerializeField]
    protected bool m_AutoClose;
    [SerializeField]
    protected bool m_Active = true;
    [SerializeField]
    protected List<AssetBundleUIEventWindowObject> m_Windows = new List<AssetBundleUIEventWindowObject>();

    public string WindowId { get { return m_WindowId; } }
    public string RootId { get { return m_RootId; } }
    public bool IsSetAsFirstSibling { get { return m_IsSetAsFirstSibling; } }
    public bool IsSetAsLastSibling { get { return m_IsSetAsLastSibling; } }
    public bool Active { get { return m_Active; } }
    public bool AutoOpen { get { return m_AutoOpen; } }
    public bool AutoClose { get { return m_AutoClose; } }
    /// <summary>
    /// Returns the list itself, not a copy, so callers that add or remove entries change this
    /// object's data.
    /// </summary>
    public List<AssetBundleUIEventWindowObject> Windows { get { return m_Windows; } }
    public bool AutoLoad
    {
        get { return _autoLoad; }
    }
}

/*
 * Popup window base that keeps the special event item passed to Init and a settable Sibling value.
 * Subclasses override Init to cast the item to their own type.
 */
using UnityEngine;

public class UIEventWindow : UIPopupWindow
{
	[Header("UIEventWindow")]
	[SerializeField]
	protected SpecialEventItem m_Item;
    [SerializeField]
    protected Sibling m_Sibling;

    public virtual Sibling Sibling
    {
        get { return this.m_Sibling; }
        set { this.m_Sibling = value; }
    }

    public virtual SpecialEventItem Item { get { return this.m_Item; } }

    public virtual void Init(SpecialEventItem item)
    {
        m_Item = item;
    }
}

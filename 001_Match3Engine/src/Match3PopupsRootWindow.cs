/*
 * Root window for match-3 popups that moves itself to first sibling on creation, so it draws
 * behind its sibling windows.
 */
using UnityEngine;

public class Match3PopupsRootWindow : UIBaseWindow
{
    protected override void CreateWindow()
    {
        base.CreateWindow();
        this.transform.SetAsFirstSibling();
    }
}
